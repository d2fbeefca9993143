using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20250115104822_AddSEOKeywords")]
    public partial class AddSEOKeywords : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rename SEO column to SEOTitle
            migrationBuilder.RenameColumn(
                name: "SEO",
                table: "tbl_prtl_xViewPage",
                newName: "SEOTitle");

            // Add SEO Keywords column
            migrationBuilder.AddColumn<string>(
                name: "SEOKeywords",
                table: "tbl_prtl_xViewPage",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Remove SEO Keywords column
            migrationBuilder.DropColumn(
                name: "SEOKeywords",
                table: "tbl_prtl_xViewPage");

            // Rename SEOTitle back to SEO
            migrationBuilder.RenameColumn(
                name: "SEOTitle",
                table: "tbl_prtl_xViewPage",
                newName: "SEO");
        }
    }
}
