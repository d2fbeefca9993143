/*
 * EF Core migration that adds a required int OpeningPageMode and an optional xPageId to
 * tbl_mdl_xProcess, linking xPageId to tbl_mdl_xPage with an index; Down undoes these steps in
 * reverse.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace velvoLix.Migrations
{
    [DbContext(typeof(Basic.xContext))]
    [Migration("20260318143651_AddOpeningPageMode-Process-20260318")]
    public partial class AddOpeningPageModeProcess20260318 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows receive 0 because the column is non-nullable; without a default,
            // adding it to a populated table would fail.
            migrationBuilder.AddColumn<int>(
                name: "OpeningPageMode",
                table: "tbl_mdl_xProcess",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Nullable, so existing processes start with no page reference.
            migrationBuilder.AddColumn<Guid>(
                name: "xPageId",
                table: "tbl_mdl_xProcess",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xProcess_xPageId",
                table: "tbl_mdl_xProcess",
                column: "xPageId");

            // With NoAction, the database rejects deleting or re-keying a page that processes
            // still reference.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_mdl_xProcess_tbl_mdl_xPage_xPageId",
                table: "tbl_mdl_xProcess",
                column: "xPageId",
                principalTable: "tbl_mdl_xPage",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction,
                onUpdate: ReferentialAction.NoAction);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key and index go first, since xPageId cannot be dropped while they
            // depend on it.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_mdl_xProcess_tbl_mdl_xPage_xPageId",
                table: "tbl_mdl_xProcess");

            migrationBuilder.DropIndex(
                name: "IX_tbl_mdl_xProcess_xPageId",
                table: "tbl_mdl_xProcess");

            migrationBuilder.DropColumn(
                name: "OpeningPageMode",
                table: "tbl_mdl_xProcess");

            migrationBuilder.DropColumn(
                name: "xPageId",
                table: "tbl_mdl_xProcess");
        }
    }
}
