/*
 * Up creates tbl_mdl_xModuleVariable, where each row belongs to a tbl_mdl_xModule row through
 * xModuleId and is indexed on that key. Down drops the table again. Besides its own columns, each
 * row has CreatedOn, nullable UpdatedOn and RemovedOn, and an IsRemoved bit.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20251202133413_AddModuleVariable-20251202")]
    public partial class AddModuleVariable20251202 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Prefix, Key and Value are required nvarchar(max) columns, so null is rejected but an
            // empty string is stored. SQL Server cannot use nvarchar(max) as an index key, so none
            // of them can be indexed as declared.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xModuleVariable",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xModuleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Prefix = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Type = table.Column<int>(type: "int", nullable: false),
                    Key = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_mdl_xModuleVariable", x => x.Id);
                    // A row whose xModuleId matches no module is refused. Deleting a module
                    // deletes all of its variables in the database.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xModuleVariable_tbl_mdl_xModule_xModuleId",
                        column: x => x.xModuleId,
                        principalTable: "tbl_mdl_xModule",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This index is not unique, so a module can own any number of variables. It lets
            // lookups by module, and the cascade, find rows without scanning the table.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xModuleVariable_xModuleId",
                table: "tbl_mdl_xModuleVariable",
                column: "xModuleId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its keys and index, so Down needs only this call.
            // All variable rows are lost.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xModuleVariable");
        }
    }
}
