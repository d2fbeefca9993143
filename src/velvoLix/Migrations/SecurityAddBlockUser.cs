/*
 * Creates tbl_scrty_xBlockUser. Each row records a block on one person: who blocked and who
 * unblocked, BlockOn and BlockUntil times, an unblock flag and a blockType text, and Down drops
 * the table. Three foreign keys point at the people table, so one person can appear on a row in
 * three roles.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations;

[DbContext(typeof(xContext))]
[Migration("20240516183831_Security-AddBlockUser")]
public partial class SecurityAddBlockUser : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // BlockUntil is required, while UnblockedById and UnblockedOn are optional, so a row
        // always carries an end time and the unblock fields may stay NULL.
        migrationBuilder.CreateTable(
            name: "tbl_scrty_xBlockUser",
            columns: table => new
            {
                Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                BlockedById = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                UnblockedById = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                xPeopleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                BlockOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                BlockUntil = table.Column<DateTime>(type: "datetime2", nullable: false),
                CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                IsRemoved = table.Column<bool>(type: "bit", nullable: false),
                IsUnBlocked = table.Column<bool>(type: "bit", nullable: false),
                RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                UnblockedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                blockType = table.Column<string>(type: "nvarchar(max)", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_tbl_scrty_xBlockUser", x => x.Id);
                // Only the xPeopleId reference cascades. SQL Server refuses more than one
                // cascading path from one parent table, so BlockedById and UnblockedById use no
                // action, and deleting a person fails while they are recorded as blocker or
                // unblocker on any row.
                table.ForeignKey(
                    name: "FK_tbl_scrty_xBlockUser_tbl_ifstr_xPeople_BlockedById",
                    column: x => x.BlockedById,
                    principalTable: "tbl_ifstr_xPeople",
                    principalColumn: "Id");
                table.ForeignKey(
                    name: "FK_tbl_scrty_xBlockUser_tbl_ifstr_xPeople_UnblockedById",
                    column: x => x.UnblockedById,
                    principalTable: "tbl_ifstr_xPeople",
                    principalColumn: "Id");
                // Deleting the blocked person removes every block row about them.
                table.ForeignKey(
                    name: "FK_tbl_scrty_xBlockUser_tbl_ifstr_xPeople_xPeopleId",
                    column: x => x.xPeopleId,
                    principalTable: "tbl_ifstr_xPeople",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // There is one index per foreign key column, so lookups on each role and the checks SQL
        // Server makes when a person is deleted do not scan the whole block table.
        migrationBuilder.CreateIndex(
            name: "IX_tbl_scrty_xBlockUser_BlockedById",
            table: "tbl_scrty_xBlockUser",
            column: "BlockedById");

        migrationBuilder.CreateIndex(
            name: "IX_tbl_scrty_xBlockUser_UnblockedById",
            table: "tbl_scrty_xBlockUser",
            column: "UnblockedById");

        migrationBuilder.CreateIndex(
            name: "IX_tbl_scrty_xBlockUser_xPeopleId",
            table: "tbl_scrty_xBlockUser",
            column: "xPeopleId");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropTable(
            name: "tbl_scrty_xBlockUser");
    }
}
