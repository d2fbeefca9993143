/*
 * Entity Framework Core migration for xContext: Up adds a PanelCSSCode text column to
 * tbl_prtl_xWebsite, and Down removes it, so rolling back restores the earlier table shape.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using velvoLix.Basic;
#nullable disable
namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20250513171051_AddPanelCssCode_20250513")]
    public partial class AddPanelCssCode_20250513 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable with no default, so existing rows simply get NULL when the column is added.
            migrationBuilder.AddColumn<string>(
                name: "PanelCSSCode",
                table: "tbl_prtl_xWebsite",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any CSS values stored in it since Up ran.
            migrationBuilder.DropColumn(
                name: "PanelCSSCode",
                table: "tbl_prtl_xWebsite");
        }
    }
}
