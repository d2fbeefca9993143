/*
 * Entity Framework Core migration that adds a required integer Type column to the print format
 * table, filling existing rows with 0, and whose Down step removes that column again.
 */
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
            // xPrintFormat.Type is a PrintFormatType (int) and required, so existing print
            // formats get 0.
            migrationBuilder.AddColumn<int>(
                name: "Type",
                table: "tbl_cmn_xPrintFormat",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting deletes the column together with every stored type value, so rolling back
            // and reapplying resets all rows to 0.
            migrationBuilder.DropColumn(
                name: "Type",
                table: "tbl_cmn_xPrintFormat");
        }
    }
}
