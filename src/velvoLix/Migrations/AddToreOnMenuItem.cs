/*
 * Adds two columns to the tbl_mdl_xMenuItem table, a nullable text Description and a required
 * HasTore flag, and removes both again when the migration is rolled back.
 */
#pragma warning disable CA1814 

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240801131412_Add-ToreOnMenuItem")]
    public partial class AddToreOnMenuItem : Migration
    {
        public AddToreOnMenuItem()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows simply get NULL and need no default.
            migrationBuilder.AddColumn<string>(
                name: "Description",
                table: "tbl_mdl_xMenuItem",
                type: "nvarchar(max)",
                nullable: true);

            // The column is non-nullable, so the default of false fills it for every existing row.
            migrationBuilder.AddColumn<bool>(
                name: "HasTore",
                table: "tbl_mdl_xMenuItem",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any values stored in these columns.
            migrationBuilder.DropColumn(
                name: "Description",
                table: "tbl_mdl_xMenuItem");

            migrationBuilder.DropColumn(
                name: "HasTore",
                table: "tbl_mdl_xMenuItem");
        }
    }
}
