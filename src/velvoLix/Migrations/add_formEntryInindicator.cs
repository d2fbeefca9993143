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
    [Migration("20241111154651_add_formEntryInindicator")]
    public partial class add_formEntryInindicator : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "Type",
                table: "tbl_cmn_xIndicatorDetail",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<Guid>(
                name: "xFormEntryId",
                table: "tbl_cmn_xIndicatorDetail",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xIndicatorDetail_xFormEntryId",
                table: "tbl_cmn_xIndicatorDetail",
                column: "xFormEntryId");

            migrationBuilder.AddForeignKey(
                name: "FK_tbl_cmn_xIndicatorDetail_tbl_mdl_xFormEntry_xFormEntryId",
                table: "tbl_cmn_xIndicatorDetail",
                column: "xFormEntryId",
                principalTable: "tbl_mdl_xFormEntry",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_cmn_xIndicatorDetail_tbl_mdl_xFormEntry_xFormEntryId",
                table: "tbl_cmn_xIndicatorDetail");

            migrationBuilder.DropIndex(
                name: "IX_tbl_cmn_xIndicatorDetail_xFormEntryId",
                table: "tbl_cmn_xIndicatorDetail");

            migrationBuilder.DropColumn(
                name: "Type",
                table: "tbl_cmn_xIndicatorDetail");

            migrationBuilder.DropColumn(
                name: "xFormEntryId",
                table: "tbl_cmn_xIndicatorDetail");
        }
    }
}
