using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Text.Json;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240721090646_addLinkTo_xField")]
    public partial class addLinkTo_xField : Migration
    {
    }
}
