/*
 * Up adds tbl_cmn_xPivotTable, where each row is owned by one tbl_crtbl_xCover row, and
 * tbl_cmn_xPivotTableShare, which links a pivot table to further covers. The share table's foreign
 * key points at the pivot table, so Up must create the pivot table first and Down must drop it
 * last. Both tables have CreatedOn, nullable UpdatedOn and RemovedOn, and an IsRemoved bit.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(velvoLix.Basic.xContext))]
    [Migration("20241222082844_AddPivotTable")]
    public partial class AddPivotTable : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Title, Description and jsonConfig are required nvarchar(max) text. xCoverId is
            // required, so every pivot table has exactly one owning cover.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_xPivotTable",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    jsonConfig = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    xCoverId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_cmn_xPivotTable", x => x.Id);
                    // Deleting the owning cover deletes its pivot tables. Through the share
                    // table's pivot key, that delete then removes their share rows as well.
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xPivotTable_tbl_crtbl_xCover_xCoverId",
                        column: x => x.xCoverId,
                        principalTable: "tbl_crtbl_xCover",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This index is not unique, so one cover can own many pivot tables. It serves lookups
            // by owner and the cascade.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xPivotTable_xCoverId",
                table: "tbl_cmn_xPivotTable",
                column: "xCoverId");

            // The covers a pivot table is shared with (xPivotTable.xPivotTableShares). The cover
            // key does not cascade: the pivot table's own cover key already does.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_xPivotTableShare",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xPivotTableId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xCoverId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_cmn_xPivotTableShare", x => x.Id);
                    // Deleting a pivot table removes every share row that points to it.
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xPivotTableShare_tbl_cmn_xPivotTable_xPivotTableId",
                        column: x => x.xPivotTableId,
                        principalTable: "tbl_cmn_xPivotTable",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // With no onDelete, EF Core emits NO ACTION. For example, cover A owns pivot
                    // P, and P is shared with cover B. Deleting A removes P and the share row.
                    // Deleting B is refused while that share row exists.
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xPivotTableShare_tbl_crtbl_xCover_xCoverId",
                        column: x => x.xCoverId,
                        principalTable: "tbl_crtbl_xCover",
                        principalColumn: "Id");
                });

            // The two share indexes are separate single-column indexes. Nothing makes the pair
            // (xPivotTableId, xCoverId) unique, so the same pivot table and cover can be linked
            // more than once.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xPivotTableShare_xCoverId",
                table: "tbl_cmn_xPivotTableShare",
                column: "xCoverId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xPivotTableShare_xPivotTableId",
                table: "tbl_cmn_xPivotTableShare",
                column: "xPivotTableId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The share table goes first because its foreign key references tbl_cmn_xPivotTable.
            // Dropping the pivot table first would fail.
            migrationBuilder.DropTable(
                name: "tbl_cmn_xPivotTableShare");

            migrationBuilder.DropTable(
                name: "tbl_cmn_xPivotTable");
        }
    }
}
