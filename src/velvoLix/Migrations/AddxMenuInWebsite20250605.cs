/*
 * An Entity Framework Core migration that adds a link table joining menu rows to website rows,
 * each link carrying its own Guid key, timestamps and a removal flag. Up creates the table with
 * cascading foreign keys to both parent tables, then indexes each foreign key column. Down drops
 * the table again.
 */
#nullable disable
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#pragma warning disable CA1814

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20250605114701_AddxMenuInWebsite-20250605")]
    /// <inheritdoc />
    public partial class AddxMenuInWebsite20250605 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No column gets a database default, so every insert must carry Id, both parent ids,
            // CreatedOn and IsRemoved.
            migrationBuilder.CreateTable(
                name: "tbl_mdl_xMenuInWebsite",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xMenuId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xWebsiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The key is Id alone, so nothing here stops the same menu and website pair
                    // from being stored in several rows.
                    table.PrimaryKey("PK_tbl_mdl_xMenuInWebsite", x => x.Id);
                    // Deleting a menu row deletes its link rows. tbl_mdl_xMenu must already exist
                    // when Up runs.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xMenuInWebsite_tbl_mdl_xMenu_xMenuId",
                        column: x => x.xMenuId,
                        principalTable: "tbl_mdl_xMenu",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a website row likewise deletes its link rows.
                    table.ForeignKey(
                        name: "FK_tbl_mdl_xMenuInWebsite_tbl_prtl_xWebsite_xWebsiteId",
                        column: x => x.xWebsiteId,
                        principalTable: "tbl_prtl_xWebsite",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xMenuInWebsite_xMenuId",
                table: "tbl_mdl_xMenuInWebsite",
                column: "xMenuId");

            // Each parent column gets its own index, serving lookups from either side and the
            // cascading deletes.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_mdl_xMenuInWebsite_xWebsiteId",
                table: "tbl_mdl_xMenuInWebsite",
                column: "xWebsiteId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its keys and indexes, so Down needs no separate
            // calls for them. Any stored links are lost.
            migrationBuilder.DropTable(
                name: "tbl_mdl_xMenuInWebsite");
        }
    }
}
