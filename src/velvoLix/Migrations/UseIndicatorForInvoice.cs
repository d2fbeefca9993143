/*
 * Folds the two optional references of tbl_cmn_xIndicatorDetail, xFlowId and xFormEntryId, into
 * one required RequestedId that has no foreign key, and gives every finance setting a required
 * xIndicatorId tied to tbl_cmn_xIndicator. Down splits RequestedId back into two columns, using
 * each row's Type to choose the column, and removes the settings link.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20241210081041_UseIndicatorForInvoice")]
    public partial class UseIndicatorForInvoice : Migration
    {
        /// <summary>
        /// EF Core creates migrations through a public parameterless constructor, so keep this one.
        /// </summary>
        public UseIndicatorForInvoice()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The keys and indexes on both columns go first. SQL Server refuses ALTER COLUMN and
            // DROP COLUMN on a column that an index or constraint depends on, and the merged
            // column will hold form entry Ids that a key to tbl_mdl_xFlow would reject.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_cmn_xIndicatorDetail_tbl_mdl_xFlow_xFlowId",
                table: "tbl_cmn_xIndicatorDetail");

            migrationBuilder.DropForeignKey(
                name: "FK_tbl_cmn_xIndicatorDetail_tbl_mdl_xFormEntry_xFormEntryId",
                table: "tbl_cmn_xIndicatorDetail");

            migrationBuilder.DropIndex(
                name: "IX_tbl_cmn_xIndicatorDetail_xFlowId",
                table: "tbl_cmn_xIndicatorDetail");

            migrationBuilder.DropIndex(
                name: "IX_tbl_cmn_xIndicatorDetail_xFormEntryId",
                table: "tbl_cmn_xIndicatorDetail");

            // A row with xFlowId NULL and xFormEntryId G ends with xFlowId G, and a row with both
            // set keeps its flow Id. If both are NULL the row stays NULL, and the NOT NULL change
            // that follows fails.
            migrationBuilder.Sql(@"UPDATE tbl_cmn_xIndicatorDetail SET xFlowId = xFormEntryId WHERE xFlowId IS NULL");

            migrationBuilder.AlterColumn<Guid>(
                name: "xFlowId",
                table: "tbl_cmn_xIndicatorDetail",
                nullable: false);

            migrationBuilder.RenameColumn(
                name: "xFlowId",
                table: "tbl_cmn_xIndicatorDetail",
                newName: "RequestedId");

            // Form entry Ids of rows that also had a flow Id are discarded here, and Down cannot
            // bring them back.
            migrationBuilder.DropColumn(
                name: "xFormEntryId",
                table: "tbl_cmn_xIndicatorDetail");

            migrationBuilder.AddColumn<Guid>(
                name: "xIndicatorId",
                table: "tbl_fince_xFinanceSetting",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xFinanceSetting_xIndicatorId",
                table: "tbl_fince_xFinanceSetting",
                column: "xIndicatorId");

            // Every settings row receives the same Id, whichever row TOP 1 returns without an
            // ORDER BY. Up needs at least one indicator row: with none, the subquery yields NULL
            // and the UPDATE fails on the NOT NULL column. It runs before AddForeignKey, so the
            // key is created over Ids taken from tbl_cmn_xIndicator.
            migrationBuilder.Sql("UPDATE tbl_fince_xFinanceSetting SET xIndicatorId = (SELECT TOP 1 Id FROM tbl_cmn_xIndicator)");

            migrationBuilder.AddForeignKey(
                name: "FK_tbl_fince_xFinanceSetting_tbl_cmn_xIndicator_xIndicatorId",
                table: "tbl_fince_xFinanceSetting",
                column: "xIndicatorId",
                principalTable: "tbl_cmn_xIndicator",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_fince_xFinanceSetting_tbl_cmn_xIndicator_xIndicatorId",
                table: "tbl_fince_xFinanceSetting");

            migrationBuilder.DropIndex(
                name: "IX_tbl_fince_xFinanceSetting_xIndicatorId",
                table: "tbl_fince_xFinanceSetting");

            migrationBuilder.DropColumn(
                name: "xIndicatorId",
                table: "tbl_fince_xFinanceSetting");

            migrationBuilder.AddColumn<Guid>(
                name: "xFormEntryId",
                table: "tbl_cmn_xIndicatorDetail",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.RenameColumn(
                name: "RequestedId",
                table: "tbl_cmn_xIndicatorDetail",
                newName: "xFlowId");

            migrationBuilder.AlterColumn<Guid>(
                name: "xFlowId",
                table: "tbl_cmn_xIndicatorDetail",
                nullable: true);

            // Rows with Type 1 move their value to xFormEntryId and clear xFlowId, and all other
            // rows keep the value in xFlowId. This split must come before the foreign keys below,
            // which would reject form entry Ids still sitting in xFlowId.
            migrationBuilder.Sql("UPDATE tbl_cmn_xIndicatorDetail SET xFormEntryId = xFlowId, xFlowId = NULL WHERE Type = 1");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xIndicatorDetail_xFlowId",
                table: "tbl_cmn_xIndicatorDetail",
                column: "xFlowId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xIndicatorDetail_xFormEntryId",
                table: "tbl_cmn_xIndicatorDetail",
                column: "xFormEntryId");

            migrationBuilder.AddForeignKey(
                name: "FK_tbl_cmn_xIndicatorDetail_tbl_mdl_xFlow_xFlowId",
                table: "tbl_cmn_xIndicatorDetail",
                column: "xFlowId",
                principalTable: "tbl_mdl_xFlow",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_tbl_cmn_xIndicatorDetail_tbl_mdl_xFormEntry_xFormEntryId",
                table: "tbl_cmn_xIndicatorDetail",
                column: "xFormEntryId",
                principalTable: "tbl_mdl_xFormEntry",
                principalColumn: "Id");
        }
    }
}
