/*
 * Schema migration that adds two nullable nvarchar(max) text columns, CssImports and
 * JavaScriptImports, to tbl_prtl_xViewPage in Up, and drops both again in Down so that rolling
 * back restores the earlier table shape.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable
namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20241009155214_AddPageCssAndJsImports")]
    public partial class AddPageCssAndJsImports : Migration
    {
        public AddPageCssAndJsImports()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing rows simply get null and no default value is
            // required; nvarchar(max) places no length limit on the stored text.
            migrationBuilder.AddColumn<string>(
                name: "CssImports",
                table: "tbl_prtl_xViewPage",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "JavaScriptImports",
                table: "tbl_prtl_xViewPage",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns deletes any CSS or JavaScript import text already saved in
            // them, so rolling back loses that data.
            migrationBuilder.DropColumn(
                name: "CssImports",
                table: "tbl_prtl_xViewPage");

            migrationBuilder.DropColumn(
                name: "JavaScriptImports",
                table: "tbl_prtl_xViewPage");
        }
    }
}
