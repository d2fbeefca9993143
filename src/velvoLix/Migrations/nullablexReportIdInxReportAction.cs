/*
 * Makes the xReportId column of tbl_mdl_xReportAction optional and reverses that change. Up and
 * Down follow the same order: drop the foreign key to tbl_mdl_xReport, change the column's
 * nullability, then add the key back.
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
    [Migration("20240514115141_nullablexReportIdInxReportAction")]
    public partial class nullablexReportIdInxReportAction : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The key is dropped first because SQL Server will not alter a column while a
            // constraint references it.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_mdl_xReportAction_tbl_mdl_xReport_xReportId",
                table: "tbl_mdl_xReportAction");

            migrationBuilder.AlterColumn<Guid>(
                name: "xReportId",
                table: "tbl_mdl_xReportAction",
                type: "uniqueidentifier",
                nullable: true,
                oldClrType: typeof(Guid),
                oldType: "uniqueidentifier");

            // No onDelete is given here, so the EF Core default applies and deleting a report no
            // longer cascades to its actions.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_mdl_xReportAction_tbl_mdl_xReport_xReportId",
                table: "tbl_mdl_xReportAction",
                column: "xReportId",
                principalTable: "tbl_mdl_xReport",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_mdl_xReportAction_tbl_mdl_xReport_xReportId",
                table: "tbl_mdl_xReportAction");

            // Any rows with a null xReportId get the default value given here, and that value must
            // still match a report once the key is re-added.
            migrationBuilder.AlterColumn<Guid>(
                name: "xReportId",
                table: "tbl_mdl_xReportAction",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
                oldClrType: typeof(Guid),
                oldType: "uniqueidentifier",
                oldNullable: true);

            // Rolling back also brings back cascade delete.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_mdl_xReportAction_tbl_mdl_xReport_xReportId",
                table: "tbl_mdl_xReportAction",
                column: "xReportId",
                principalTable: "tbl_mdl_xReport",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
