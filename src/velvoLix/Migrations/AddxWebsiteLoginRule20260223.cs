/*
 * Adds, in one EF Core migration, a SQL Server table whose rows each belong to a row of
 * tbl_prtl_xWebsite and hold a subject, allowed-IP and daily-time-range text, optional times,
 * dates, a priority and an enabled flag. Up creates the table, its key and foreign key, then two
 * composite indexes; Down removes them all by dropping the table.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <summary>
    /// Ties the migration to xContext; EF orders migrations by this id string, so the timestamp
    /// prefix sets when it runs.
    /// </summary>
    [DbContext(typeof(xContext))]
    [Migration("20260223133500_AddxWebsiteLoginRule-20260223")]
    public class AddxWebsiteLoginRule20260223 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both text columns are non-nullable nvarchar(max), so rows with no values must store
            // an empty string rather than null.
            migrationBuilder.CreateTable(
                name: "tbl_scrty_xWebsiteLoginRule",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xWebsiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    SubjectType = table.Column<byte>(type: "tinyint", nullable: false),
                    SubjectId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    AllowedIPsText = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    AllowedDailyTimeRangesText = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    AccessFromTime = table.Column<TimeSpan>(type: "time", nullable: true),
                    AccessToTime = table.Column<TimeSpan>(type: "time", nullable: true),
                    AdminBehavior = table.Column<byte>(type: "tinyint", nullable: false),
                    AdminApplyOnlyOnLogin = table.Column<bool>(type: "bit", nullable: false),
                    Priority = table.Column<int>(type: "int", nullable: false),
                    FromDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ToDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    FromTime = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsEnabled = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_scrty_xWebsiteLoginRule", x => x.Id);
                    // With Cascade, deleting a tbl_prtl_xWebsite row also deletes every rule row
                    // pointing at it.
                    table.ForeignKey(
                        name: "FK_tbl_scrty_xWebsiteLoginRule_tbl_prtl_xWebsite_xWebsiteId",
                        column: x => x.xWebsiteId,
                        principalTable: "tbl_prtl_xWebsite",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Non-unique index whose column order suits finding a website's enabled rows sorted by
            // Priority; its leading xWebsiteId also serves foreign-key lookups.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xWebsiteLoginRule_xWebsiteId_IsEnabled_Priority",
                table: "tbl_scrty_xWebsiteLoginRule",
                columns: new[] { "xWebsiteId", "IsEnabled", "Priority" });

            // Also non-unique, so one website may hold several rows for the same subject.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_scrty_xWebsiteLoginRule_xWebsiteId_SubjectType_SubjectId",
                table: "tbl_scrty_xWebsiteLoginRule",
                columns: new[] { "xWebsiteId", "SubjectType", "SubjectId" });
        }

        /// <summary>
        /// Dropping the table also removes its indexes, keys and all stored rows.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "tbl_scrty_xWebsiteLoginRule");
        }
    }
}
