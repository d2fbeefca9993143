/*
 * Renames the wallet transaction table to a tbl_fince_ prefixed name in an Entity Framework Core
 * migration, keeping its rows, columns and indexes. Up drops the table's five foreign keys and its
 * primary key, renames the table, renames its five indexes to match, then recreates the primary
 * key and foreign keys under names built from the new table name. Down runs the same steps in the
 * same order with every name swapped back, so running Up and then Down returns the schema to where
 * it started. The DbContext attribute ties the migration to xContext, and the Migration attribute
 * gives the identifier that sets its place among the others.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20241208150018_RenamexWalletTransaction")]
    public partial class RenamexWalletTransaction : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each constraint name embeds the table name, so all five foreign keys are dropped
            // here under their old names and added back after the rename under new ones.
            migrationBuilder.DropForeignKey(
                name: "FK_xWalletTransaction_tbl_fince_xAccount_xAccountId",
                table: "xWalletTransaction");

            migrationBuilder.DropForeignKey(
                name: "FK_xWalletTransaction_tbl_fince_xGateway_xGatewayId",
                table: "xWalletTransaction");

            migrationBuilder.DropForeignKey(
                name: "FK_xWalletTransaction_tbl_fince_xInvoice_xInvoiceId",
                table: "xWalletTransaction");

            migrationBuilder.DropForeignKey(
                name: "FK_xWalletTransaction_tbl_fince_xWallet_xWalletId",
                table: "xWalletTransaction");

            migrationBuilder.DropForeignKey(
                name: "FK_xWalletTransaction_tbl_ifstr_xPeople_xPeopleId",
                table: "xWalletTransaction");

            // The primary key is dropped only so that it can be recreated under a name that
            // carries the new table prefix; it stays on the same Id column.
            migrationBuilder.DropPrimaryKey(
                name: "PK_xWalletTransaction",
                table: "xWalletTransaction");

            // Renaming the table rather than creating a new one keeps the existing rows. The old
            // name is gone after this step, so every later call in Up must use
            // tbl_fince_xWalletTransaction.
            migrationBuilder.RenameTable(
                name: "xWalletTransaction",
                newName: "tbl_fince_xWalletTransaction");

            // Indexes stay with the table through the rename, so they are renamed in place rather
            // than rebuilt; the table argument already uses the new name.
            migrationBuilder.RenameIndex(
                name: "IX_xWalletTransaction_xWalletId",
                table: "tbl_fince_xWalletTransaction",
                newName: "IX_tbl_fince_xWalletTransaction_xWalletId");

            migrationBuilder.RenameIndex(
                name: "IX_xWalletTransaction_xPeopleId",
                table: "tbl_fince_xWalletTransaction",
                newName: "IX_tbl_fince_xWalletTransaction_xPeopleId");

            migrationBuilder.RenameIndex(
                name: "IX_xWalletTransaction_xInvoiceId",
                table: "tbl_fince_xWalletTransaction",
                newName: "IX_tbl_fince_xWalletTransaction_xInvoiceId");

            migrationBuilder.RenameIndex(
                name: "IX_xWalletTransaction_xGatewayId",
                table: "tbl_fince_xWalletTransaction",
                newName: "IX_tbl_fince_xWalletTransaction_xGatewayId");

            migrationBuilder.RenameIndex(
                name: "IX_xWalletTransaction_xAccountId",
                table: "tbl_fince_xWalletTransaction",
                newName: "IX_tbl_fince_xWalletTransaction_xAccountId");

            // The primary key comes back on Id under the new name before the foreign keys are
            // added.
            migrationBuilder.AddPrimaryKey(
                name: "PK_tbl_fince_xWalletTransaction",
                table: "tbl_fince_xWalletTransaction",
                column: "Id");

            // No onDelete is given for the account, gateway, invoice and people keys, so unlike
            // the wallet key these do not cascade deletes.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_fince_xWalletTransaction_tbl_fince_xAccount_xAccountId",
                table: "tbl_fince_xWalletTransaction",
                column: "xAccountId",
                principalTable: "tbl_fince_xAccount",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_tbl_fince_xWalletTransaction_tbl_fince_xGateway_xGatewayId",
                table: "tbl_fince_xWalletTransaction",
                column: "xGatewayId",
                principalTable: "tbl_fince_xGateway",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_tbl_fince_xWalletTransaction_tbl_fince_xInvoice_xInvoiceId",
                table: "tbl_fince_xWalletTransaction",
                column: "xInvoiceId",
                principalTable: "tbl_fince_xInvoice",
                principalColumn: "Id");

            // This is the only cascading key. Deleting a row in tbl_fince_xWallet also deletes its
            // transactions, the same behaviour that Down restores on the old name.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_fince_xWalletTransaction_tbl_fince_xWallet_xWalletId",
                table: "tbl_fince_xWalletTransaction",
                column: "xWalletId",
                principalTable: "tbl_fince_xWallet",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // The people table carries the tbl_ifstr_ prefix, not tbl_fince_. The key still points
            // at that table, and only the constraint name changes.
            migrationBuilder.AddForeignKey(
                name: "FK_tbl_fince_xWalletTransaction_tbl_ifstr_xPeople_xPeopleId",
                table: "tbl_fince_xWalletTransaction",
                column: "xPeopleId",
                principalTable: "tbl_ifstr_xPeople",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down first removes the constraints that Up created, using their new names, so that
            // the table can be renamed back.
            migrationBuilder.DropForeignKey(
                name: "FK_tbl_fince_xWalletTransaction_tbl_fince_xAccount_xAccountId",
                table: "tbl_fince_xWalletTransaction");

            migrationBuilder.DropForeignKey(
                name: "FK_tbl_fince_xWalletTransaction_tbl_fince_xGateway_xGatewayId",
                table: "tbl_fince_xWalletTransaction");

            migrationBuilder.DropForeignKey(
                name: "FK_tbl_fince_xWalletTransaction_tbl_fince_xInvoice_xInvoiceId",
                table: "tbl_fince_xWalletTransaction");

            migrationBuilder.DropForeignKey(
                name: "FK_tbl_fince_xWalletTransaction_tbl_fince_xWallet_xWalletId",
                table: "tbl_fince_xWalletTransaction");

            migrationBuilder.DropForeignKey(
                name: "FK_tbl_fince_xWalletTransaction_tbl_ifstr_xPeople_xPeopleId",
                table: "tbl_fince_xWalletTransaction");

            // The primary key is dropped before the rename so that it can be recreated under its
            // old name afterward.
            migrationBuilder.DropPrimaryKey(
                name: "PK_tbl_fince_xWalletTransaction",
                table: "tbl_fince_xWalletTransaction");

            // After this step the table has its earlier name, and every later call in Down refers
            // to xWalletTransaction.
            migrationBuilder.RenameTable(
                name: "tbl_fince_xWalletTransaction",
                newName: "xWalletTransaction");

            // Each index takes back its earlier name, mirroring the renames that Up performed.
            migrationBuilder.RenameIndex(
                name: "IX_tbl_fince_xWalletTransaction_xWalletId",
                table: "xWalletTransaction",
                newName: "IX_xWalletTransaction_xWalletId");

            migrationBuilder.RenameIndex(
                name: "IX_tbl_fince_xWalletTransaction_xPeopleId",
                table: "xWalletTransaction",
                newName: "IX_xWalletTransaction_xPeopleId");

            migrationBuilder.RenameIndex(
                name: "IX_tbl_fince_xWalletTransaction_xInvoiceId",
                table: "xWalletTransaction",
                newName: "IX_xWalletTransaction_xInvoiceId");

            migrationBuilder.RenameIndex(
                name: "IX_tbl_fince_xWalletTransaction_xGatewayId",
                table: "xWalletTransaction",
                newName: "IX_xWalletTransaction_xGatewayId");

            migrationBuilder.RenameIndex(
                name: "IX_tbl_fince_xWalletTransaction_xAccountId",
                table: "xWalletTransaction",
                newName: "IX_xWalletTransaction_xAccountId");

            // The earlier primary key name is restored on the same Id column.
            migrationBuilder.AddPrimaryKey(
                name: "PK_xWalletTransaction",
                table: "xWalletTransaction",
                column: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_xWalletTransaction_tbl_fince_xAccount_xAccountId",
                table: "xWalletTransaction",
                column: "xAccountId",
                principalTable: "tbl_fince_xAccount",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_xWalletTransaction_tbl_fince_xGateway_xGatewayId",
                table: "xWalletTransaction",
                column: "xGatewayId",
                principalTable: "tbl_fince_xGateway",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_xWalletTransaction_tbl_fince_xInvoice_xInvoiceId",
                table: "xWalletTransaction",
                column: "xInvoiceId",
                principalTable: "tbl_fince_xInvoice",
                principalColumn: "Id");

            // The wallet key keeps its cascade when it is rolled back, so deleting a wallet still
            // deletes its transactions.
            migrationBuilder.AddForeignKey(
                name: "FK_xWalletTransaction_tbl_fince_xWallet_xWalletId",
                table: "xWalletTransaction",
                column: "xWalletId",
                principalTable: "tbl_fince_xWallet",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // This is the last foreign key restored. After it, the names of the table, keys and
            // indexes all match the state before Up ran.
            migrationBuilder.AddForeignKey(
                name: "FK_xWalletTransaction_tbl_ifstr_xPeople_xPeopleId",
                table: "xWalletTransaction",
                column: "xPeopleId",
                principalTable: "tbl_ifstr_xPeople",
                principalColumn: "Id");
        }
    }
}
