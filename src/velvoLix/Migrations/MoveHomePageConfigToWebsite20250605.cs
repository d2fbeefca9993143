/*
 * Moves home page markup, styles and scripts from the page table onto every website row,
 * soft-deletes the old home page rows, then drops their flag column. Down drops the three added
 * columns and re-adds the flag as false for every page; it does not restore the copied content or
 * undo the soft-deletion.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(velvoLix.Basic.xContext))]
    [Migration("20250605133935_MoveHomePageConfigToWebsite-20250605")]
    public partial class MoveHomePageConfigToWebsite20250605 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "HomePageCSSCode",
                table: "tbl_prtl_xWebsite",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HomePageHTMLCode",
                table: "tbl_prtl_xWebsite",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HomePageJSCode",
                table: "tbl_prtl_xWebsite",
                type: "nvarchar(max)",
                nullable: true);

            // This runs before the soft-delete and the column drop, because its subqueries filter
            // on IsRemoved = 0 and IsHomePage. The UPDATE has no WHERE clause, so every website
            // row gets the same values. If no page matches, each column is set to NULL.
            migrationBuilder.Sql(@"
            UPDATE tbl_prtl_xWebsite
            SET 
                HomePageCSSCode = ( SELECT TOP 1 CssScript FROM tbl_mdl_xPage WHERE IsHomePage = 1 AND IsRemoved = 0 ),
                HomePageHTMLCode = ( SELECT TOP 1 HtmlScript FROM tbl_mdl_xPage WHERE IsHomePage = 1 AND IsRemoved = 0 ),
                HomePageJSCode = ( SELECT TOP 1 JavaScript FROM tbl_mdl_xPage WHERE IsHomePage = 1 AND IsRemoved = 0 )
            ");

            // Rows are only flagged as removed, so their content stays in the page table.
            migrationBuilder.Sql(@"
            UPDATE tbl_mdl_xPage
            SET 
                IsRemoved = 1,
                RemovedOn = GETUTCDATE()
            WHERE
                IsHomePage = 1 AND IsRemoved = 0
            ");

            // This must come last, since both UPDATEs above read IsHomePage.
            migrationBuilder.DropColumn(
            name: "IsHomePage",
            table: "tbl_mdl_xPage");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "HomePageCSSCode",
                table: "tbl_prtl_xWebsite");

            migrationBuilder.DropColumn(
                name: "HomePageHTMLCode",
                table: "tbl_prtl_xWebsite");

            migrationBuilder.DropColumn(
                name: "HomePageJSCode",
                table: "tbl_prtl_xWebsite");

            // Every existing page gets false, so no page is marked as the home page after
            // rollback.
            migrationBuilder.AddColumn<bool>(
            name: "IsHomePage",
            table: "tbl_mdl_xPage",
            type: "bit",
            nullable: false,
            defaultValue: false);
        }
    }
}
