using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20241224154856_add_HAReportify")]
    public partial class add_HAReportify : Migration
    {
    }
}
