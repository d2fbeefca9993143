/*
 * Adds three nullable nvarchar(max) columns and a nullable uniqueidentifier xModelId to
 * tbl_prtl_xViewPage, and links xModelId through an indexed foreign key to the Id of
 * tbl_mdl_xReport. Down removes the same objects in reverse dependency order, so the constraint
 * goes before the index and columns it relies on.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20250207135106_AddModelOnWPLPages")]
    public partial class AddModelOnWPLPages : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each text column is nullable, so existing rows simply take null and no default value
            // is needed.
            migrationBuilder.AddColumn<string>(
                name: "ModelColumns",
                table: "tbl_prtl_xViewPage",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ModelCondition",
                table: "tbl_prtl_xViewPage",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ModelConditionValue",
                table: "tbl_prtl_xViewPage",
                type: "nvarchar(max)",
                nullable: true);

            // Being nullable, xModelId lets a page exist without referencing any report row.
            migrationBuilder.AddColumn<Guid>(
                name: "xModelId",
                table: "tbl_prtl_xViewPage",
                type: "uniqueidentifier",
                nullable: true);

            // The index on the foreign key column serves joins and lookups of pages by xModelId.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xViewPage_xModelId",
                table: "tbl_prtl_xViewPage",
                column: "xModelId");

            // With no onDelete given, the constraint uses no action, so deleting a referenced
            // report fails while any page still points to it.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_prtl_xViewPage_tbl_mdl_xReport_xModelId",
                table: "tbl_prtl_xViewPage",
                column: "xModelId",
                principalTable: "tbl_mdl_xReport",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint is dropped first because the index and column beneath it cannot be
            // removed while it exists.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_prtl_xViewPage_tbl_mdl_xReport_xModelId",
                table: "tbl_prtl_xViewPage");

            migrationBuilder.DropIndex(
                name: "IX_tbl_prtl_xViewPage_xModelId",
                table: "tbl_prtl_xViewPage");

            migrationBuilder.DropColumn(
                name: "ModelColumns",
                table: "tbl_prtl_xViewPage");

            migrationBuilder.DropColumn(
                name: "ModelCondition",
                table: "tbl_prtl_xViewPage");

            migrationBuilder.DropColumn(
                name: "ModelConditionValue",
                table: "tbl_prtl_xViewPage");

            // xModelId is dropped only after its constraint and index are gone; any values stored
            // in these columns are lost.
            migrationBuilder.DropColumn(
                name: "xModelId",
                table: "tbl_prtl_xViewPage");
        }
    }
}
