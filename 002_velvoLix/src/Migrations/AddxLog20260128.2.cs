using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(velvoLix.Basic.xContext))]
    [Migration("20260128163435_AddxLog-20260128")]
    public partial class AddxLog20260128 : Migration
    {
    }
}
