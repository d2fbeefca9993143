using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20241208123139_AddTypeOfPrintFormat")]
    public partial class AddTypeOfPrintFormat : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Devices rows get NULL and need no default value; tinyint
            // matches byte, 0 to 255.
            migrationBuilder.AddColumn<byte>(
                name: "TypeOfPrintFormat",
                table: "Devices",
                type: "tinyint",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes every stored print format value, and re-applying Up does not
            // restore them.
            migrationBuilder.DropColumn(
                name: "TypeOfPrintFormat",
                table: "Devices");
        }
    }
}
