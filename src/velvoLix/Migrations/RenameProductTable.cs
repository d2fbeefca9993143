/*
 * An Entity Framework Core migration that renames the product table and recreates its primary key
 * and the invoice item foreign key under names that match the new table, with Down undoing each
 * step in mirror order. Both directions run the same five steps, and the constraints come off
 * before the rename and go back on after it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20241006143511_RenameProductTable")]
    public partial class RenameProductTable : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key depends on the primary key, so it has to be dropped before that key
            // can be.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_fince_xInvoiceItem_tbl_fince_xProductGroup_xProductId",
                table: "tbl_fince_xInvoiceItem");

            // The key name embeds the old table name, so it is dropped here and re-added after the
            // rename rather than carried across.
            migrationBuilder.DropPrimaryKey(
                name: "PK_tbl_fince_xProductGroup",
                table: "tbl_fince_xProductGroup");

            migrationBuilder.RenameTable(
                name: "tbl_fince_xProductGroup",
                newName: "tbl_fince_xProduct");

            migrationBuilder.AddPrimaryKey(
                name: "PK_tbl_fince_xProduct",
                table: "tbl_fince_xProduct",
                column: "Id");

            // Re-adding the key with cascade delete means deleting a product row also deletes its
            // invoice items.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_fince_xInvoiceItem_tbl_fince_xProduct_xProductId",
                table: "tbl_fince_xInvoiceItem",
                column: "xProductId",
                principalTable: "tbl_fince_xProduct",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops the same two constraints in the same order as Up, only under the newer
            // names.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_fince_xInvoiceItem_tbl_fince_xProduct_xProductId",
                table: "tbl_fince_xInvoiceItem");

            migrationBuilder.DropPrimaryKey(
                name: "PK_tbl_fince_xProduct",
                table: "tbl_fince_xProduct");

            migrationBuilder.RenameTable(
                name: "tbl_fince_xProduct",
                newName: "tbl_fince_xProductGroup");

            migrationBuilder.AddPrimaryKey(
                name: "PK_tbl_fince_xProductGroup",
                table: "tbl_fince_xProductGroup",
                column: "Id");

            // This restores the original constraint name and cascade rule, so after Down the
            // schema matches its state before Up.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_fince_xInvoiceItem_tbl_fince_xProductGroup_xProductId",
                table: "tbl_fince_xInvoiceItem",
                column: "xProductId",
                principalTable: "tbl_fince_xProductGroup",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
