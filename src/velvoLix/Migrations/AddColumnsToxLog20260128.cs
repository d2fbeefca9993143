/*
 * Extends the tbl_scrty_xLog table with four nullable text columns and a nullable xWebsiteId
 * column that links each log row to a row of tbl_prtl_xWebsite. Up adds the columns, then indexes
 * xWebsiteId and puts a foreign key on it. Down undoes these steps in reverse order. The
 * attributes tie the migration to xContext, and EF Core orders migrations by the id string.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20260128173435_AddColumnsToxLog-20260128")]
    public partial class AddColumnsToxLog20260128 : Migration
    {
        /// <summary>
        /// Every added column is nullable, so rows already in the table get NULL and need no
        /// default value.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "AppName",
                table: "tbl_scrty_xLog",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Exception",
                table: "tbl_scrty_xLog",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LogHash",
                table: "tbl_scrty_xLog",
                type: "nvarchar(max)",
                nullable: true);

            // xWebsiteId must exist before the index and foreign key below can refer to it.
            migrationBuilder.AddColumn<Guid>(
                name: "xWebsiteId",
                table: "tbl_scrty_xLog",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "xWebsiteName",
                table: "tbl_scrty_xLog",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLog_xWebsiteId",
                table: "tbl_scrty_xLog",
                column: "xWebsiteId");

            // A NULL xWebsiteId is not checked against tbl_prtl_xWebsite, but a non-null value
            // must match an existing Id there.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_scrty_xLog_tbl_prtl_xWebsite_xWebsiteId",
                table: "tbl_scrty_xLog",
                column: "xWebsiteId",
                principalTable: "tbl_prtl_xWebsite",
                principalColumn: "Id");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint is removed first, since xWebsiteId cannot be dropped while the
            // foreign key still refers to it.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_scrty_xLog_tbl_prtl_xWebsite_xWebsiteId",
                table: "tbl_scrty_xLog");

            // The index goes before the column it covers.
            migrationBuilder.DropIndex(
                name: "IX_tbl_scrty_xLog_xWebsiteId",
                table: "tbl_scrty_xLog");

            // Dropping these columns discards the data they hold, so rolling back loses it.
            migrationBuilder.DropColumn(
                name: "AppName",
                table: "tbl_scrty_xLog");

            migrationBuilder.DropColumn(
                name: "Exception",
                table: "tbl_scrty_xLog");

            migrationBuilder.DropColumn(
                name: "LogHash",
                table: "tbl_scrty_xLog");

            migrationBuilder.DropColumn(
                name: "xWebsiteId",
                table: "tbl_scrty_xLog");

            migrationBuilder.DropColumn(
                name: "xWebsiteName",
                table: "tbl_scrty_xLog");
        }
    }
}
