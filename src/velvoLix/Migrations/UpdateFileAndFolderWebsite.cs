/*
 * Entity Framework Core migration that changes website folders from a self-referencing parent link
 * to a stored Path string, and removes the Group, IsAutoEmbeded and Order columns from view files.
 * Up applies these changes. Down restores the old schema in reverse order, but not the data that
 * was dropped.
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
    [Migration("20250115102153_UpdateFileAndFolderWebsite")]
    public partial class UpdateFileAndFolderWebsite : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key must be removed first, because the index and the xParentId column
            // cannot be dropped while the constraint still refers to them.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_prtl_xWebsiteFolder_tbl_prtl_xWebsiteFolder_xParentId",
                table: "tbl_prtl_xWebsiteFolder");

            migrationBuilder.DropIndex(
                name: "IX_tbl_prtl_xWebsiteFolder_xParentId",
                table: "tbl_prtl_xWebsiteFolder");

            migrationBuilder.DropColumn(
                name: "xParentId",
                table: "tbl_prtl_xWebsiteFolder");

            migrationBuilder.DropColumn(
                name: "Group",
                table: "tbl_prtl_xViewFile");

            migrationBuilder.DropColumn(
                name: "IsAutoEmbeded",
                table: "tbl_prtl_xViewFile");

            migrationBuilder.DropColumn(
                name: "Order",
                table: "tbl_prtl_xViewFile");

            // The column is non-nullable, so existing folders are filled with the empty-string
            // default. Nothing here computes a Path from the dropped parent column.
            migrationBuilder.AddColumn<string>(
                name: "Path",
                table: "tbl_prtl_xWebsiteFolder",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Steps run in the opposite order to Up, so the schema ends up where it started. Data
            // in dropped columns is not brought back.
            migrationBuilder.DropColumn(
                name: "Path",
                table: "tbl_prtl_xWebsiteFolder");

            // Because the column is nullable, existing folders come back with no parent.
            migrationBuilder.AddColumn<Guid>(
                name: "xParentId",
                table: "tbl_prtl_xWebsiteFolder",
                type: "uniqueidentifier",
                nullable: true);

            // Restored view-file columns get only their defaults: Group "", IsAutoEmbeded false
            // and Order 0.
            migrationBuilder.AddColumn<string>(
                name: "Group",
                table: "tbl_prtl_xViewFile",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<bool>(
                name: "IsAutoEmbeded",
                table: "tbl_prtl_xViewFile",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "Order",
                table: "tbl_prtl_xViewFile",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // The index and foreign key are recreated only after xParentId exists again.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xWebsiteFolder_xParentId",
                table: "tbl_prtl_xWebsiteFolder",
                column: "xParentId");

            // The foreign key points at the same table's Id, linking each folder to its parent
            // folder.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_prtl_xWebsiteFolder_tbl_prtl_xWebsiteFolder_xParentId",
                table: "tbl_prtl_xWebsiteFolder",
                column: "xParentId",
                principalTable: "tbl_prtl_xWebsiteFolder",
                principalColumn: "Id");
        }
    }
}
