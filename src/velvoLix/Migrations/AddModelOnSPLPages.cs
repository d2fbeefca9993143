/*
 * An Entity Framework Core migration that gives each tbl_mdl_xPage row three nullable
 * nvarchar(max) text columns and an optional xModelId link to a tbl_mdl_xReport row. Up adds the
 * columns, indexes xModelId, then adds the foreign key, and Down undoes these steps in reverse
 * order. Since each new column is nullable, existing pages simply hold NULL and need no default
 * value.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Basic.xContext))]
    [Migration("20250207092315_AddModelOnSPLPages")]
    public partial class AddModelOnSPLPages : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "ModelColumns",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ModelCondition",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ModelConditionValue",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: true);

            // A NULL xModelId means the page links to no report, and the foreign key only checks
            // values that are not NULL.
            migrationBuilder.AddColumn<Guid>(
                name: "xModelId",
                table: "tbl_mdl_xPage",
                type: "uniqueidentifier",
                nullable: true);

            // The index speeds finding the pages that point at a given report.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xPage_xModelId",
                table: "tbl_mdl_xPage",
                column: "xModelId");

            // With NoAction, deleting or re-keying a report that pages still reference fails
            // instead of cascading to those pages or clearing their xModelId.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_mdl_xPage_tbl_mdl_xReport_xModelId",
                table: "tbl_mdl_xPage",
                column: "xModelId",
                principalTable: "tbl_mdl_xReport",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction,
                onUpdate: ReferentialAction.NoAction);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The key and index go first because SQL Server will not drop a column that a
            // constraint or index still uses.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_mdl_xPage_tbl_mdl_xReport_xModelId",
                table: "tbl_mdl_xPage");

            migrationBuilder.DropIndex(
                name: "IX_tbl_mdl_xPage_xModelId",
                table: "tbl_mdl_xPage");

            migrationBuilder.DropColumn(
                name: "ModelColumns",
                table: "tbl_mdl_xPage");

            migrationBuilder.DropColumn(
                name: "ModelCondition",
                table: "tbl_mdl_xPage");

            migrationBuilder.DropColumn(
                name: "ModelConditionValue",
                table: "tbl_mdl_xPage");

            migrationBuilder.DropColumn(
                name: "xModelId",
                table: "tbl_mdl_xPage");
        }
    }
}
