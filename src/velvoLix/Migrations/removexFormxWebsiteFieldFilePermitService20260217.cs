/*
 * Removes the xFormId link from tbl_prtl_xWebsiteFieldFilePermit to tbl_mdl_xForm by dropping its
 * foreign key, index and column, while Down rebuilds all three in reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::velvoLix.Basic.xContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20260217191027_remove-xForm-xWebsiteFieldFilePermitService-20260217")]
    public partial class removexFormxWebsiteFieldFilePermitService20260217 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key goes first because the column it constrains cannot be dropped while
            // the constraint still exists.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_prtl_xWebsiteFieldFilePermit_tbl_mdl_xForm_xFormId",
                table: "tbl_prtl_xWebsiteFieldFilePermit");

            // This index covers xFormId, so it also has to be removed before the column.
            migrationBuilder.DropIndex(
                name: "IX_tbl_prtl_xWebsiteFieldFilePermit_xFormId",
                table: "tbl_prtl_xWebsiteFieldFilePermit");

            // Dropping the column discards every stored xFormId value, and Down cannot bring those
            // values back.
            migrationBuilder.DropColumn(
                name: "xFormId",
                table: "tbl_prtl_xWebsiteFieldFilePermit");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing rows can take it back without a value, and each
            // row's xFormId stays null after Down.
            migrationBuilder.AddColumn<Guid>(
                name: "xFormId",
                table: "tbl_prtl_xWebsiteFieldFilePermit",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xWebsiteFieldFilePermit_xFormId",
                table: "tbl_prtl_xWebsiteFieldFilePermit",
                column: "xFormId");

            // The key is added last, once the column and its index exist again, mirroring Up in
            // reverse.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_prtl_xWebsiteFieldFilePermit_tbl_mdl_xForm_xFormId",
                table: "tbl_prtl_xWebsiteFieldFilePermit",
                column: "xFormId",
                principalTable: "tbl_mdl_xForm",
                principalColumn: "Id");
        }
    }
}
