/*
 * Entity Framework Core migration that adds a table linking modules to print formats on SQL
 * Server. Each row pairs one module with one print format and carries an enable flag, creation and
 * update times, and soft-deletion fields. Up creates the table, its two foreign keys and an index
 * on each key column. Down drops the table and every row in it.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240728144815_add-xModulePrintFormat")]
    public partial class addxModulePrintFormat : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows get their own Guid Id rather than a composite key. CreatedOn is required, while
            // UpdatedOn and RemovedOn stay null until set.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xModulePrintFormat",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xPrintFormatId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xModuleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The key covers Id alone, so nothing here stops the same module and print
                    // format pair from appearing in several rows.
                    table.PrimaryKey("PK_tbl_mdl_xModulePrintFormat", x => x.Id);
                    // Cascade hard-deletes link rows when a print format row is deleted, even
                    // though this table tracks soft deletion through IsRemoved.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xModulePrintFormat_tbl_cmn_xPrintFormat_xPrintFormatId",
                        column: x => x.xPrintFormatId,
                        principalTable: "tbl_cmn_xPrintFormat",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a module row also hard-deletes all of its link rows.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xModulePrintFormat_tbl_mdl_xModule_xModuleId",
                        column: x => x.xModuleId,
                        principalTable: "tbl_mdl_xModule",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Non-unique index, so one module can have many print format rows.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xModulePrintFormat_xModuleId",
                table: "tbl_mdl_xModulePrintFormat",
                column: "xModuleId");

            // Lets lookups and cascade deletes by print format avoid a full table scan.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xModulePrintFormat_xPrintFormatId",
                table: "tbl_mdl_xModulePrintFormat",
                column: "xPrintFormatId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign keys and indexes go with the table; the module and print format tables
            // are left unchanged.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xModulePrintFormat");
        }
    }
}
