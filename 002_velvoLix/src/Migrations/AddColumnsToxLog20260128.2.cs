using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Newtonsoft.Json;
using System.Text.Json;
using xBasic;
using velvoLix.Basic;
using Microsoft.EntityFrameworkCore;
#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20260128173435_AddColumnsToxLog-20260128")]
    public partial class AddColumnsToxLog20260128 : Migration
    {
    }
}
