/*
 * An Entity Framework Core migration adds two nullable nvarchar(max) columns, LoginLayout and
 * PanelLayout, to tbl_prtl_xWebsite, and Down drops the same two columns. Applying and then
 * reverting it leaves the table's schema as it was. The attributes tie it to xContext, and its
 * migration id sets its place in the migration sequence.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240803103313_AddLayoutInWebsite")]
    public partial class AddLayoutInWebsite : Migration
    {
        public AddLayoutInWebsite()
        {
            
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, rows that already exist get NULL and no default
            // value is needed.
            migrationBuilder.AddColumn<string>(
                name: "LoginLayout",
                table: "tbl_prtl_xWebsite",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PanelLayout",
                table: "tbl_prtl_xWebsite",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards any layout text stored in them, so a rollback loses
            // that data.
            migrationBuilder.DropColumn(
                name: "LoginLayout",
                table: "tbl_prtl_xWebsite");

            migrationBuilder.DropColumn(
                name: "PanelLayout",
                table: "tbl_prtl_xWebsite");
        }
    }
}
