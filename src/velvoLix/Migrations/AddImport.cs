/*
 * Creates tbl_mdl_xImport, whose rows each belong to one tbl_mdl_xForm row and one
 * tbl_ifstr_xPeople row. Each row stores three binary payloads, several text columns and a
 * Proceeding value. Up creates the table with two cascading foreign keys and an index on each key
 * column, and both referenced tables must exist beforehand. Down drops the table.
 */
namespace velvoLix.Migrations
{
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using velvoLix.Basic;
    

    [DbContext(typeof(xContext))]
    [Migration("20240818000000_AddImport")]
    public partial class AddImport : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every binary and text column is NOT NULL, so an insert must supply a value for each
            // of them. Proceeding is a 4-byte real, not an 8-byte float.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xImport",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    UploadFileName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    xFormId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xPeopleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    UploadFile_byte = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    RaRFile_byte = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    ExcelError_byte = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    SheetName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Records_Table = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Excel_col = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    log_content = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Proceeding = table.Column<float>(type: "real", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xImport", x => x.Id);
                    // Deleting a person row deletes that person's import rows, binary payloads
                    // included.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xImport_tbl_ifstr_xPeople_xPeopleId",
                        column: x => x.xPeopleId,
                        principalTable: "tbl_ifstr_xPeople",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a form row likewise deletes every import row that references it.
                    // The two cascades start from different principal tables, so an import row
                    // goes away when either principal is deleted.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xImport_tbl_mdl_xForm_xFormId",
                        column: x => x.xFormId,
                        principalTable: "tbl_mdl_xForm",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both key columns are indexed, so lookups by form or person, and the cascade deletes,
            // avoid a full table scan.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xImport_xFormId",
                table: "tbl_mdl_xImport",
                column: "xFormId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xImport_xPeopleId",
                table: "tbl_mdl_xImport",
                column: "xPeopleId");
        }


        /// <summary>
        /// Down drops the table outright, so rolling back past this migration loses all stored
        /// files and text.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "tbl_mdl_xImport");
        }
    }
}
