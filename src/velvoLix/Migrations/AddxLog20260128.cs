/*
 * Entity Framework Core migration that adds the tbl_scrty_xLog table for xContext: Up creates it
 * with optional links to tbl_ifstr_xPeople and tbl_scrty_xLogin plus an index on each link column,
 * and Down drops it again. The migration id in the attribute fixes its place in the order in which
 * migrations are applied.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(velvoLix.Basic.xContext))]
    [Migration("20260128163435_AddxLog-20260128")]
    public partial class AddxLog20260128 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both link columns are nullable, so a row may point at a login, a person, both or
            // neither; EventType, Level and Result are plain int columns, so the database puts no
            // range on them.
            migrationBuilder.CreateTable(
                name: "tbl_scrty_xLog",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xLoginId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xPeopleId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Domain = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ClientIP = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    EventType = table.Column<int>(type: "int", nullable: false),
                    Level = table.Column<int>(type: "int", nullable: false),
                    Result = table.Column<int>(type: "int", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // No default value is set for Id here, so each insert must supply the Guid.
                    table.PrimaryKey("PK_tbl_scrty_xLog", x => x.Id);
                    // No onDelete is given, so the action defaults to NoAction, and deleting a
                    // referenced xPeople row fails while any log row still points at it.
                    table.ForeignKey(
                        name: "FK_tbl_scrty_xLog_tbl_ifstr_xPeople_xPeopleId",
                        column: x => x.xPeopleId,
                        principalTable: "tbl_ifstr_xPeople",
                        principalColumn: "Id");
                    // tbl_scrty_xLogin must already exist when this runs, and deleting a
                    // referenced login is blocked in the same way.
                    table.ForeignKey(
                        name: "FK_tbl_scrty_xLog_tbl_scrty_xLogin_xLoginId",
                        column: x => x.xLoginId,
                        principalTable: "tbl_scrty_xLogin",
                        principalColumn: "Id");
                });

            // This index speeds up lookups and joins of log rows by login.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLog_xLoginId",
                table: "tbl_scrty_xLog",
                column: "xLoginId");

            // This index does the same for lookups by person.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLog_xPeopleId",
                table: "tbl_scrty_xLog",
                column: "xPeopleId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its keys and indexes and deletes every stored log
            // row.
            migrationBuilder.DropTable(
                name: "tbl_scrty_xLog");
        }
    }
}
