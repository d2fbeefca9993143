/*
 * Adds a required DisplayTitle text column to the report column table and seeds it from each row's
 * Title, while the down step drops it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using velvoLix.Basic;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
#pragma warning disable CA1861 // Avoid constant arrays as arguments
#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20250108191927_addReportColumnDisplayTitle")]
    public partial class addReportColumnDisplayTitle : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Non-nullable, so the empty-string default lets existing rows accept the new column
            // before real values are copied.
            migrationBuilder.AddColumn<string>(
                name: "DisplayTitle",
                table: "tbl_mdl_xReportColumn",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            // Runs after AddColumn so the column exists, and each row's DisplayTitle then starts
            // equal to its Title.
            migrationBuilder.Sql(@"update tbl_mdl_xReportColumn set DisplayTitle = Title");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column loses any DisplayTitle values that were later changed.
            migrationBuilder.DropColumn(
                name: "DisplayTitle",
                table: "tbl_mdl_xReportColumn");
        }
    }
}
