/*
 * Adds a nullable PanelCustomLink text column to tbl_prtl_xWebsite when applied, and drops it when
 * rolled back; the migration id in the attribute sets its order among migrations for xContext.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20250527125514_addPanelCustomLink-20250527")]
    public partial class addPanelCustomLink20250527 : Migration
    {
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows get null and no default value is needed.
            migrationBuilder.AddColumn<string>(
                name: "PanelCustomLink",
                table: "tbl_prtl_xWebsite",
                type: "nvarchar(max)",
                nullable: true);
        }

        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes any stored link values.
            migrationBuilder.DropColumn(
                name: "PanelCustomLink",
                table: "tbl_prtl_xWebsite");
        }
    }
}
