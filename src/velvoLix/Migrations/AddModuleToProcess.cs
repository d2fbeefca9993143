/*
 * Adds a required module reference to each process row, fills it from data already in the
 * database, then indexes it and ties it to the module table. Down undoes these steps in reverse
 * order.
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
    [Migration("20241007080502_AddModuleToProcess")]
    public partial class AddModuleToProcess : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<Guid>(
                name: "xModuleId",
                table: "tbl_mdl_xProcess",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));
            
            // Each process takes the xModuleId of one form used by any of its process versions. A
            // process with no such form falls back to one module whose IsRemoved is 0.
            migrationBuilder.Sql(@"update tbl_mdl_xProcess set xModuleId = isnull((select top 1 dbo.[tbl_mdl_xForm].xModuleId from tbl_mdl_xForm where dbo.[tbl_mdl_xForm].Id in (select dbo.[tbl_mdl_xProcessVersion].xFormId from tbl_mdl_xProcessVersion where dbo.[tbl_mdl_xProcessVersion].xProcessId = dbo.[tbl_mdl_xProcess].Id)), (select top 1 Id from tbl_mdl_xModule where IsRemoved = 0));");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xProcess_xModuleId",
                table: "tbl_mdl_xProcess",
                column: "xModuleId");

            // The key is added only after the backfill, so existing rows are checked against real
            // module Ids.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_mdl_xProcess_tbl_mdl_xModule_xModuleId",
                table: "tbl_mdl_xProcess",
                column: "xModuleId",
                principalTable: "tbl_mdl_xModule",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key is dropped first, so the index and column it uses can then be
            // removed.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_mdl_xProcess_tbl_mdl_xModule_xModuleId",
                table: "tbl_mdl_xProcess");

            migrationBuilder.DropIndex(
                name: "IX_tbl_mdl_xProcess_xModuleId",
                table: "tbl_mdl_xProcess");

            migrationBuilder.DropColumn(
                name: "xModuleId",
                table: "tbl_mdl_xProcess");
        }
    }
}
