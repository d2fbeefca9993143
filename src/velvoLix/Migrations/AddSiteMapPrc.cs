#pragma warning disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20241211135430_AddSiteMapPrc")]
    public partial class AddSiteMapPrc : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The site map lists pages, reports and dashboards: xPage, xReport and xDashboard each
            // map Category, Icon and ShowInSiteMap side by side.
            migrationBuilder.AddColumn<string>(
                name: "Category",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Icon",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: true);

            // ShowInSiteMap is NOT NULL with a false default, so every page present when the
            // migration runs starts with the flag off and must be switched on row by row.
            migrationBuilder.AddColumn<bool>(
                name: "ShowInSiteMap",
                table: "tbl_mdl_xPage",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "Category",
                table: "tbl_mdl_xReport",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Icon",
                table: "tbl_mdl_xReport",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "ShowInSiteMap",
                table: "tbl_mdl_xReport",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Unlike the page and report columns, the dashboard Category and Icon are NOT NULL.
            // The default fills existing rows and also stays on the column, so an insert that
            // leaves the column out still succeeds.
            migrationBuilder.AddColumn<string>(
                name: "Category",
                table: "tbl_mdl_xDashboard",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "Icon",
                table: "tbl_mdl_xDashboard",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<bool>(
                name: "ShowInSiteMap",
                table: "tbl_mdl_xDashboard",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards the values in all nine columns. Applying Up again brings the
            // columns back holding NULL, false or the default, not the old data.
            migrationBuilder.DropColumn(
                name: "Category",
                table: "tbl_mdl_xPage");

            migrationBuilder.DropColumn(
                name: "Icon",
                table: "tbl_mdl_xPage");

            migrationBuilder.DropColumn(
                name: "ShowInSiteMap",
                table: "tbl_mdl_xPage");

            migrationBuilder.DropColumn(
                name: "Category",
                table: "tbl_mdl_xReport");

            migrationBuilder.DropColumn(
                name: "Icon",
                table: "tbl_mdl_xReport");

            migrationBuilder.DropColumn(
                name: "ShowInSiteMap",
                table: "tbl_mdl_xReport");

            migrationBuilder.DropColumn(
                name: "Category",
                table: "tbl_mdl_xDashboard");

            migrationBuilder.DropColumn(
                name: "Icon",
                table: "tbl_mdl_xDashboard");

            migrationBuilder.DropColumn(
                name: "ShowInSiteMap",
                table: "tbl_mdl_xDashboard");
        }
    }
}
