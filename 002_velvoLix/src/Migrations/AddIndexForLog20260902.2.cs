using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(velvoLix.Basic.xContext))]
    [Migration("20260211084816_AddIndexForLog-20260902")]
    public partial class AddIndexForLog20260902 : Migration
    {

    }
}
