/*
 * Widens four invoice totals and the invoice item total from real to float, and Down narrows them
 * back. The columns stay NOT NULL in both directions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20241010085143_UpdateInvoiceSchima")]
    public partial class UpdateInvoiceSchima : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // AddLoginBackgroundInWebsite added the invoice totals as real (float); xInvoice and
            // xInvoiceItem map them as double.
            migrationBuilder.AlterColumn<double>(
                name: "TotalAmount",
                table: "tbl_fince_xInvoice",
                type: "float",
                nullable: false,
                oldClrType: typeof(float),
                oldType: "real");

            // real holds about 7 significant digits and float about 15. Every real value fits
            // exactly in a float, so Up changes no stored amount.
            migrationBuilder.AlterColumn<double>(
                name: "TotalDiscountAmount",
                table: "tbl_fince_xInvoice",
                type: "float",
                nullable: false,
                oldClrType: typeof(float),
                oldType: "real");

            migrationBuilder.AlterColumn<double>(
                name: "TotalPrice",
                table: "tbl_fince_xInvoice",
                type: "float",
                nullable: false,
                oldClrType: typeof(float),
                oldType: "real");

            migrationBuilder.AlterColumn<double>(
                name: "TotalTaxAmount",
                table: "tbl_fince_xInvoice",
                type: "float",
                nullable: false,
                oldClrType: typeof(float),
                oldType: "real");

            // After this step the item TotalAmount has the same float type as the invoice totals.
            migrationBuilder.AlterColumn<double>(
                name: "TotalAmount",
                table: "tbl_fince_xInvoiceItem",
                type: "float",
                nullable: false,
                oldClrType: typeof(float),
                oldType: "real");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Narrowing rounds each amount to the nearest real. With 24 significant bits, values
            // between 1,048,576 and 2,097,152 fall on steps of 0.125, so 1234567.89 is stored as
            // 1234567.875 and the extra digits are lost.
            migrationBuilder.AlterColumn<float>(
                name: "TotalAmount",
                table: "tbl_fince_xInvoice",
                type: "real",
                nullable: false,
                oldClrType: typeof(double),
                oldType: "float");

            migrationBuilder.AlterColumn<float>(
                name: "TotalDiscountAmount",
                table: "tbl_fince_xInvoice",
                type: "real",
                nullable: false,
                oldClrType: typeof(double),
                oldType: "float");

            // A value above real's maximum of about 3.4e38 cannot be narrowed and makes the
            // conversion fail.
            migrationBuilder.AlterColumn<float>(
                name: "TotalPrice",
                table: "tbl_fince_xInvoice",
                type: "real",
                nullable: false,
                oldClrType: typeof(double),
                oldType: "float");

            migrationBuilder.AlterColumn<float>(
                name: "TotalTaxAmount",
                table: "tbl_fince_xInvoice",
                type: "real",
                nullable: false,
                oldClrType: typeof(double),
                oldType: "float");

            // This is the same narrowing for the item total. A value that Down has rounded stays
            // rounded if Up runs again, because widening cannot bring the lost digits back.
            migrationBuilder.AlterColumn<float>(
                name: "TotalAmount",
                table: "tbl_fince_xInvoiceItem",
                type: "real",
                nullable: false,
                oldClrType: typeof(double),
                oldType: "float");
        }
    }
}
