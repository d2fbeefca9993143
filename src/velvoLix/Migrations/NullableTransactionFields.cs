/*
 * Lets the HashedBankCard column of xWalletTransaction hold NULL while keeping its nvarchar(max)
 * type, and Down restores the NOT NULL rule.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20241007154303_NullableTransactionFields")]
    public partial class NullableTransactionFields : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // AddLoginBackgroundInWebsite added HashedBankCard as required six days before;
            // xWalletTransaction maps it nullable.
            migrationBuilder.AlterColumn<string>(
                name: "HashedBankCard",
                table: "xWalletTransaction",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // SQL Server cannot add NOT NULL to a column that still holds NULL, so rows that got a
            // NULL HashedBankCard while Up was in effect are first filled with the default given
            // here. After that, a NULL no longer marks those rows.
            migrationBuilder.AlterColumn<string>(
                name: "HashedBankCard",
                table: "xWalletTransaction",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);
        }
    }
}
