using velvoLix.Basic;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20241118163502_Add_CustomJSCode")]
    public partial class Add_CustomJSCode : Migration
    {
    }
}
