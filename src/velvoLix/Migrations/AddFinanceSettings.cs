/*
 * Adds a finance settings table whose rows carry a UsersCanPrint flag and may point at a print
 * format. Up creates the table with an optional foreign key to tbl_cmn_xPrintFormat, which must
 * already exist, and indexes that key column. Down drops the table along with every stored
 * setting.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20241127094420_AddFinanceSettings")]
    public partial class AddFinanceSettings : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nothing here limits the table to a single row, and the Guid key has no database
            // default, so each insert must supply it.
            migrationBuilder.CreateTable(
                name: "tbl_fince_xFinanceSetting",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xPrintFormatId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    UsersCanPrint = table.Column<bool>(type: "bit", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_fince_xFinanceSetting", x => x.Id);
                    // With no onDelete given, the default NoAction applies: a print format cannot
                    // be deleted while a settings row references it. A null xPrintFormatId is
                    // allowed.
                    table.ForeignKey(
                        name: "FK_tbl_fince_xFinanceSetting_tbl_cmn_xPrintFormat_xPrintFormatId",
                        column: x => x.xPrintFormatId,
                        principalTable: "tbl_cmn_xPrintFormat",
                        principalColumn: "Id");
                });

            // The index serves lookups by print format and the NoAction check when a print format
            // row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xFinanceSetting_xPrintFormatId",
                table: "tbl_fince_xFinanceSetting",
                column: "xPrintFormatId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "tbl_fince_xFinanceSetting");
        }
    }
}
