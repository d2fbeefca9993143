/*
 * EF Core migration that reshapes indexing on tbl_scrty_xLog, built against xContext. Up narrows
 * Domain and ClientIP from nvarchar(max) to nvarchar(450) so they can serve as index keys, then
 * creates six indexes, most of them leading with or ending in CreatedOn. Down reverses these steps
 * in mirror order and restores the single-column xPeopleId index.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20260211084816_AddIndexForLog-20260902")]
    public partial class AddIndexForLog20260902 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The composite index created last on (xPeopleId, CreatedOn) has xPeopleId as its
            // leading column, so it can still serve lookups on xPeopleId alone.
            migrationBuilder.DropIndex(
                name: "IX_tbl_scrty_xLog_xPeopleId",
                table: "tbl_scrty_xLog");

            // SQL Server cannot use an nvarchar(max) column as an index key, so this change must
            // run before the indexes on Domain are created. At two bytes per character, 450
            // characters is 900 bytes of key. If any stored value is longer than 450 characters,
            // SQL Server rejects this change and the migration fails.
            migrationBuilder.AlterColumn<string>(
                name: "Domain",
                table: "tbl_scrty_xLog",
                type: "nvarchar(450)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Same narrowing for ClientIP, which must happen before
            // IX_tbl_scrty_xLog_ClientIP_CreatedOn is built.
            migrationBuilder.AlterColumn<string>(
                name: "ClientIP",
                table: "tbl_scrty_xLog",
                type: "nvarchar(450)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Equality on the first column and then a range on CreatedOn. For example, ClientIP =
            // 'a' with CreatedOn between two dates seeks to 'a' and scans only that date span.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLog_ClientIP_CreatedOn",
                table: "tbl_scrty_xLog",
                columns: new[] { "ClientIP", "CreatedOn" });

            // Covers time-range filters that name no other column.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLog_CreatedOn",
                table: "tbl_scrty_xLog",
                column: "CreatedOn");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLog_CreatedOn_EventType",
                table: "tbl_scrty_xLog",
                columns: new[] { "CreatedOn", "EventType" });

            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLog_CreatedOn_Level_Result",
                table: "tbl_scrty_xLog",
                columns: new[] { "CreatedOn", "Level", "Result" });

            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLog_Domain_CreatedOn",
                table: "tbl_scrty_xLog",
                columns: new[] { "Domain", "CreatedOn" });

            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLog_xPeopleId_CreatedOn",
                table: "tbl_scrty_xLog",
                columns: new[] { "xPeopleId", "CreatedOn" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The indexes are dropped first because SQL Server will not alter a column that an
            // index still depends on.
            migrationBuilder.DropIndex(
                name: "IX_tbl_scrty_xLog_ClientIP_CreatedOn",
                table: "tbl_scrty_xLog");

            migrationBuilder.DropIndex(
                name: "IX_tbl_scrty_xLog_CreatedOn",
                table: "tbl_scrty_xLog");

            migrationBuilder.DropIndex(
                name: "IX_tbl_scrty_xLog_CreatedOn_EventType",
                table: "tbl_scrty_xLog");

            migrationBuilder.DropIndex(
                name: "IX_tbl_scrty_xLog_CreatedOn_Level_Result",
                table: "tbl_scrty_xLog");

            migrationBuilder.DropIndex(
                name: "IX_tbl_scrty_xLog_Domain_CreatedOn",
                table: "tbl_scrty_xLog");

            migrationBuilder.DropIndex(
                name: "IX_tbl_scrty_xLog_xPeopleId_CreatedOn",
                table: "tbl_scrty_xLog");

            // Widening back to nvarchar(max) loses no data.
            migrationBuilder.AlterColumn<string>(
                name: "Domain",
                table: "tbl_scrty_xLog",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(450)",
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "ClientIP",
                table: "tbl_scrty_xLog",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(450)",
                oldNullable: true);

            // Restored last, after the composite index that replaced it in Up has been dropped.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xLog_xPeopleId",
                table: "tbl_scrty_xLog",
                column: "xPeopleId");
        }
    }
}
