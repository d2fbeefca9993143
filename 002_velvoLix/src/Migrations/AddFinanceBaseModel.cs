using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    public partial class AddFinanceBaseModel : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Keep this order: SQL Server refuses to drop a table while another table's foreign
            // key still references it, so each referencing table must be dropped first.
            migrationBuilder.DropTable(
                name: "tbl_fince_xInvoiceGateway");

            migrationBuilder.DropTable(
                name: "tbl_fince_xInvoiceItem");

            migrationBuilder.DropTable(
                name: "xWalletTransaction");

            migrationBuilder.DropTable(
                name: "tbl_fince_xProductGroup");

            migrationBuilder.DropTable(
                name: "tbl_fince_xGateway");

            migrationBuilder.DropTable(
                name: "tbl_fince_xInvoice");

            migrationBuilder.DropTable(
                name: "tbl_fince_xWallet");

            migrationBuilder.DropTable(
                name: "tbl_fince_xAccount");
        }
    }
}
