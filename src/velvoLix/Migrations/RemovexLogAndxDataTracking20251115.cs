/*
 * Removes the xDataTracking and xLog tables, and Down recreates them empty with the same columns,
 * keys, login foreign keys and indexes they had before. Each table's foreign key and index are
 * removed along with the table, so Up needs no separate DropForeignKey or DropIndex steps.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(velvoLix.Basic.xContext))]
    [Migration("20251115170203_RemovexLogAndxDataTracking-20251115")]
    public partial class RemovexLogAndxDataTracking20251115 : Migration
    {
        /// <summary>
        /// Applying this migration deletes both tables with every row in them, so their data is
        /// permanently lost.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // _00129Start gives neither table an incoming foreign key, so each one can be dropped
            // on its own and the two drops can run in either order.
            migrationBuilder.DropTable(
                name: "tbl_cmn_xDataTracking");

            migrationBuilder.DropTable(
                name: "tbl_cmn_xLog");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Both tables as _00129Start creates them, so that a rollback can go on to
            // _00129Start.Down, which drops them.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_xDataTracking",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xLoginId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    ActionType = table.Column<int>(type: "int", nullable: false),
                    After = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Before = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    ModelId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ModelTitle = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // The Guid key has no database default, so every row written after a rollback
                    // must supply its own Id.
                    table.PrimaryKey("PK_tbl_cmn_xDataTracking", x => x.Id);
                    // xLoginId is nullable and does not cascade. Deleting a login fails while
                    // tracking rows still point to it, and rows with a NULL xLoginId are tied to
                    // no login.
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xDataTracking_tbl_scrty_xLogin_xLoginId",
                        column: x => x.xLoginId,
                        principalTable: "tbl_scrty_xLogin",
                        principalColumn: "Id");
                });

            // Only the structure comes back. The rows that Up deleted are not restored, so after a
            // rollback both tables start empty.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_xLog",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xLoginId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ErrorType = table.Column<int>(type: "int", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Type = table.Column<int>(type: "int", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Url = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_cmn_xLog", x => x.Id);
                    // Same rule as the tracking table: the login reference is optional, and
                    // deleting a login that a log row references is refused.
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xLog_tbl_scrty_xLogin_xLoginId",
                        column: x => x.xLoginId,
                        principalTable: "tbl_scrty_xLogin",
                        principalColumn: "Id");
                });

            // The indexes come after both CreateTable calls because each needs its table to exist.
            // Their names match the ones _00129Start creates, so the schema after rollback is the
            // same as before Up ran.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xDataTracking_xLoginId",
                table: "tbl_cmn_xDataTracking",
                column: "xLoginId");

            // SQL Server does not index a foreign key column on its own. This index serves lookups
            // by login and the check made when a login row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xLog_xLoginId",
                table: "tbl_cmn_xLog",
                column: "xLoginId");
        }
    }
}
