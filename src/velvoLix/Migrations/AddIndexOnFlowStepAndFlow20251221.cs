/*
 * Schema migration that narrows the TrackingCode column of tbl_mdl_xFlow and adds five non-unique
 * indexes plus one unique index across tbl_mdl_xFlow and tbl_mdl_xFlowStep. Up alters the column
 * before creating the indexes, and Down drops every index before restoring the column type, so
 * each method runs in the opposite order to the other.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(velvoLix.Basic.xContext))]
    [Migration("20251221084437_AddIndexOnFlowStepAndFlow-20251221")]
    public class AddIndexOnFlowStepAndFlow20251221 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // nvarchar(max) cannot be an index key in SQL Server, so the column is narrowed first:
            // 450 characters at 2 bytes each gives 900 bytes, the key size limit. This step fails
            // if any row holds a longer value.
            migrationBuilder.AlterColumn<string>(
                name: "TrackingCode",
                table: "tbl_mdl_xFlow",
                type: "nvarchar(450)",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: false);

            // These are plain single-column indexes that speed up lookups filtering on these
            // columns without restricting the values they hold.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlowStep_ParaphType",
                table: "tbl_mdl_xFlowStep",
                column: "ParaphType");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlowStep_State",
                table: "tbl_mdl_xFlowStep",
                column: "State");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlow_EntryId",
                table: "tbl_mdl_xFlow",
                column: "EntryId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlow_IsDone",
                table: "tbl_mdl_xFlow",
                column: "IsDone");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlow_State",
                table: "tbl_mdl_xFlow",
                column: "State");

            // Because this index is unique, creating it fails if two rows already share a
            // TrackingCode, and afterwards any insert of a duplicate code is rejected.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xFlow_TrackingCode",
                table: "tbl_mdl_xFlow",
                column: "TrackingCode",
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_tbl_mdl_xFlowStep_ParaphType",
                table: "tbl_mdl_xFlowStep");

            migrationBuilder.DropIndex(
                name: "IX_tbl_mdl_xFlowStep_State",
                table: "tbl_mdl_xFlowStep");

            migrationBuilder.DropIndex(
                name: "IX_tbl_mdl_xFlow_EntryId",
                table: "tbl_mdl_xFlow");

            migrationBuilder.DropIndex(
                name: "IX_tbl_mdl_xFlow_IsDone",
                table: "tbl_mdl_xFlow");

            migrationBuilder.DropIndex(
                name: "IX_tbl_mdl_xFlow_State",
                table: "tbl_mdl_xFlow");

            migrationBuilder.DropIndex(
                name: "IX_tbl_mdl_xFlow_TrackingCode",
                table: "tbl_mdl_xFlow");

            // This runs last because the column cannot be widened back to nvarchar(max) while the
            // TrackingCode index still references it.
            migrationBuilder.AlterColumn<string>(
                name: "TrackingCode",
                table: "tbl_mdl_xFlow",
                type: "nvarchar(max)",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(450)",
                oldNullable: false);
        }
    }
}
