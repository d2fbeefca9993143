/*
 * Reshapes the finance tables created by AddFinanceBaseModel and adds a nullable LoginBackground
 * blob to tbl_prtl_xWebsite. Up renames three xWalletTransaction columns, which keeps their data.
 * It also adds required columns with defaults so that existing rows stay valid, and makes
 * tbl_fince_xGateway.Type required. Down drops every added column, renames the three columns back
 * and makes Type nullable again; data held only in the dropped columns is lost.
 */
#pragma warning disable CS0618, CS1591, CS8981

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20241001154504_AddLoginBackgroundInWebsite")]
    public partial class AddLoginBackgroundInWebsite : Migration
    {
        /// <summary>
        /// EF Core creates migrations by reflection, so keep this parameterless.
        /// </summary>
        public AddLoginBackgroundInWebsite() {

        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The rename keeps every stored value, so what was held as DepositID now reads as
            // StateTitle, still required nvarchar(max). The DepositID added to tbl_fince_xInvoice
            // below is a different column on a different table.
            migrationBuilder.RenameColumn(
                name: "DepositID",
                table: "xWalletTransaction",
                newName: "StateTitle");

            migrationBuilder.RenameColumn(
                name: "BankCard",
                table: "xWalletTransaction",
                newName: "MaskedBankCard");

            // Amount values carry over to OrginalAmount unchanged. AffectiveAmount, added next,
            // starts at 0 for every existing transaction and is not computed from OrginalAmount.
            migrationBuilder.RenameColumn(
                name: "Amount",
                table: "xWalletTransaction",
                newName: "OrginalAmount");

            migrationBuilder.AddColumn<double>(
                name: "AffectiveAmount",
                table: "xWalletTransaction",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            // HashedBankCard is required, so existing transactions receive the column default, not
            // a value derived from MaskedBankCard; nothing here reads the renamed card column.
            migrationBuilder.AddColumn<string>(
                name: "HashedBankCard",
                table: "xWalletTransaction",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            // LoginBackground is nullable with no default, so existing website rows simply get
            // NULL.
            migrationBuilder.AddColumn<byte[]>(
                name: "LoginBackground",
                table: "tbl_prtl_xWebsite",
                type: "varbinary(max)",
                nullable: true);

            // The three new product group columns are required, so existing groups receive the
            // defaults: 0 for DiscountRate and the default string for TaxCode and Unit.
            migrationBuilder.AddColumn<double>(
                name: "DiscountRate",
                table: "tbl_fince_xProductGroup",
                type: "float",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<string>(
                name: "TaxCode",
                table: "tbl_fince_xProductGroup",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "Unit",
                table: "tbl_fince_xProductGroup",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            // TotalAmount is a 4-byte real, while the other amounts in these tables are 8-byte
            // floats. A real keeps about 7 significant digits, so 123456789 is stored as
            // 123456792. The same holds for the four invoice totals below.
            migrationBuilder.AddColumn<float>(
                name: "TotalAmount",
                table: "tbl_fince_xInvoiceItem",
                type: "real",
                nullable: false,
                defaultValue: 0f);

            migrationBuilder.AddColumn<string>(
                name: "Unit",
                table: "tbl_fince_xInvoiceItem",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            // Existing invoices get the column default here. This column is independent of the
            // transaction column renamed above.
            migrationBuilder.AddColumn<string>(
                name: "DepositID",
                table: "tbl_fince_xInvoice",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            // The invoice totals start at 0 for existing invoices; the database does not sum the
            // items into them.
            migrationBuilder.AddColumn<float>(
                name: "TotalAmount",
                table: "tbl_fince_xInvoice",
                type: "real",
                nullable: false,
                defaultValue: 0f);

            migrationBuilder.AddColumn<float>(
                name: "TotalDiscountAmount",
                table: "tbl_fince_xInvoice",
                type: "real",
                nullable: false,
                defaultValue: 0f);

            migrationBuilder.AddColumn<float>(
                name: "TotalPrice",
                table: "tbl_fince_xInvoice",
                type: "real",
                nullable: false,
                defaultValue: 0f);

            migrationBuilder.AddColumn<float>(
                name: "TotalTaxAmount",
                table: "tbl_fince_xInvoice",
                type: "real",
                nullable: false,
                defaultValue: 0f);

            // Type becomes NOT NULL with a column default of 0, so every existing gateway row must
            // hold a value and later inserts that omit Type get 0.
            migrationBuilder.AlterColumn<int>(
                name: "Type",
                table: "tbl_fince_xGateway",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops the added columns before renaming. The drops and the rename-backs touch
            // different column names, so their relative order does not matter, and the data in the
            // dropped columns is gone.
            migrationBuilder.DropColumn(
                name: "AffectiveAmount",
                table: "xWalletTransaction");

            migrationBuilder.DropColumn(
                name: "HashedBankCard",
                table: "xWalletTransaction");

            migrationBuilder.DropColumn(
                name: "LoginBackground",
                table: "tbl_prtl_xWebsite");

            migrationBuilder.DropColumn(
                name: "DiscountRate",
                table: "tbl_fince_xProductGroup");

            migrationBuilder.DropColumn(
                name: "TaxCode",
                table: "tbl_fince_xProductGroup");

            migrationBuilder.DropColumn(
                name: "Unit",
                table: "tbl_fince_xProductGroup");

            migrationBuilder.DropColumn(
                name: "TotalAmount",
                table: "tbl_fince_xInvoiceItem");

            migrationBuilder.DropColumn(
                name: "Unit",
                table: "tbl_fince_xInvoiceItem");

            migrationBuilder.DropColumn(
                name: "DepositID",
                table: "tbl_fince_xInvoice");

            migrationBuilder.DropColumn(
                name: "TotalAmount",
                table: "tbl_fince_xInvoice");

            migrationBuilder.DropColumn(
                name: "TotalDiscountAmount",
                table: "tbl_fince_xInvoice");

            migrationBuilder.DropColumn(
                name: "TotalPrice",
                table: "tbl_fince_xInvoice");

            migrationBuilder.DropColumn(
                name: "TotalTaxAmount",
                table: "tbl_fince_xInvoice");

            // Renaming back restores the original names with their data, so values written to
            // StateTitle since Up reappear under DepositID.
            migrationBuilder.RenameColumn(
                name: "StateTitle",
                table: "xWalletTransaction",
                newName: "DepositID");

            migrationBuilder.RenameColumn(
                name: "OrginalAmount",
                table: "xWalletTransaction",
                newName: "Amount");

            migrationBuilder.RenameColumn(
                name: "MaskedBankCard",
                table: "xWalletTransaction",
                newName: "BankCard");

            // Loosening Type to nullable keeps every stored value, including 0s; none turn back
            // into NULL.
            migrationBuilder.AlterColumn<int>(
                name: "Type",
                table: "tbl_fince_xGateway",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");
        }
    }
}
