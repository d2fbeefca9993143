/*
 * An Entity Framework Core migration that makes the indicator reference on finance settings
 * optional. Up drops the foreign key, makes the xIndicatorId column nullable and re-creates the
 * key with the same name. Down runs the same three steps in the same order to restore a required
 * column and a cascading delete.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20241222084225_NullAbleIndicatorInFinanceSettings")]
    /// <inheritdoc />
    public partial class NullAbleIndicatorInFinanceSettings : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The constraint is dropped first because SQL Server refuses to alter a column that a
            // foreign key depends on.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_fince_xFinanceSetting_tbl_cmn_xIndicator_xIndicatorId",
                table: "tbl_fince_xFinanceSetting");

            // After this step a finance setting row can have no indicator, and existing values are
            // kept.
            migrationBuilder.AlterColumn<Guid>(
                name: "xIndicatorId",
                table: "tbl_fince_xFinanceSetting",
                type: "uniqueidentifier",
                nullable: true,
                oldClrType: typeof(Guid),
                oldType: "uniqueidentifier");

            // With onDelete omitted, EF Core uses NoAction, so deleting an indicator no longer
            // deletes the settings that reference it.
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

            // Making the column required again needs a value for every row, so a default value is
            // supplied.
            migrationBuilder.AlterColumn<Guid>(
                name: "xIndicatorId",
                table: "tbl_fince_xFinanceSetting",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
                oldClrType: typeof(Guid),
                oldType: "uniqueidentifier",
                oldNullable: true);

            // Cascade brings back the delete behaviour the key had before Up ran.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_fince_xFinanceSetting_tbl_cmn_xIndicator_xIndicatorId",
                table: "tbl_fince_xFinanceSetting",
                column: "xIndicatorId",
                principalTable: "tbl_cmn_xIndicator",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
