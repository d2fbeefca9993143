/*
 * Adds a required integer State column to the import table, and every existing import row receives
 * 0; Down drops the column along with its values.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240819100116_AddStateToImport")]
    public partial class AddStateToImport : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "State",
                table: "tbl_mdl_xImport",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back loses each row's State, and applying Up again resets every row to 0.
            migrationBuilder.DropColumn(
                name: "State",
                table: "tbl_mdl_xImport");
        }
    }
}
