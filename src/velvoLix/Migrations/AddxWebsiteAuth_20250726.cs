/*
 * Adds a per-website table of sign-in options and seeds it in one migration. Up creates the table,
 * linked to website rows by a cascading foreign key, then indexes that link column. It then
 * inserts one default password-style entry for each website that is not soft-removed. Down drops
 * the table, which also discards the seeded rows.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20250726151057_AddxWebsiteAuth_20250726")]
    public partial class AddxWebsiteAuth_20250726 : Migration
    {
        /// <summary>
        /// The order matters: the table and its foreign key must exist before the index and the
        /// seed insert can refer to them.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each row belongs to one website through xWebsiteId. The SSO columns are nullable, so
            // entries that are not SSO can leave them empty, while title, type, subtype and flags
            // are required. IsRemoved with RemovedOn marks soft deletion.
            migrationBuilder.CreateTable(
                name: "tbl_prtl_xWebsiteAuth",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xWebsiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    xAuthType = table.Column<int>(type: "int", nullable: false),
                    xAuthSubType = table.Column<int>(type: "int", nullable: false),
                    AllowRegister = table.Column<bool>(type: "bit", nullable: false),
                    IsDefault = table.Column<bool>(type: "bit", nullable: false),
                    SSOclient_id = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SSODomain = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SSOclient_secret = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Id has no database default, so every insert must supply one, as the seed
                    // does with newid().
                    table.PrimaryKey("PK_tbl_prtl_xWebsiteAuth", x => x.Id);
                    // With cascade delete, deleting a website row also deletes its auth rows, so
                    // none are left pointing at a missing website.
                    table.ForeignKey(
                        name: "FK_tbl_prtl_xWebsiteAuth_tbl_prtl_xWebsite_xWebsiteId",
                        column: x => x.xWebsiteId,
                        principalTable: "tbl_prtl_xWebsite",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This index is not unique, so a website may hold several auth entries. It speeds up
            // fetching them by website.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_prtl_xWebsiteAuth_xWebsiteId",
                table: "tbl_prtl_xWebsiteAuth",
                column: "xWebsiteId");
            // Inserts exactly one row per website with IsRemoved = 0, using the fixed title,
            // xAuthType 0, xAuthSubType 2, registration off, IsDefault on, SSO fields null, and
            // CreatedOn from the server clock. For example, three websites with one soft-removed
            // yield two rows.
            migrationBuilder.Sql(@"
                insert into tbl_prtl_xWebsiteAuth (
                   Id
                  ,xWebsiteId
                  ,Title
                  ,xAuthType
                  ,xAuthSubType
                  ,AllowRegister
                  ,IsDefault
                  ,SSOclient_id
                  ,SSODomain
                  ,SSOclient_secret
                  ,CreatedOn
                  ,UpdatedOn
                  ,RemovedOn
                  ,IsRemoved
                ) SELECT 
                   newid() AS Id                  -- Id - uniqueidentifier
                  ,tbl_prtl_xWebsite.Id AS xWebsiteId          -- xWebsiteId - uniqueidentifier
                  ,N'ورود با رمز عبور' AS Title                   -- Title - nvarchar(MAX)
                  ,0   AS xAuthType               -- xAuthType - int
                  ,2  AS xAuthSubType            -- xAuthSubType - int
                  ,0  AS AllowRegister           -- AllowRegister - bit
                  ,1  AS IsDefault               -- IsDefault - bit
                  ,NULL AS SSOclient_id           -- SSOclient_id - nvarchar(MAX)
                  ,NULL AS SSODomain              -- SSODomain - nvarchar(MAX)
                  ,NULL AS SSOclient_secret       -- SSOclient_secret - nvarchar(MAX)
                  ,getdate() AS CreatedOn         -- CreatedOn - datetime2(7)
                  ,NULL AS UpdatedOn              -- UpdatedOn - datetime2(7)
                  ,NULL AS RemovedOn              -- RemovedOn - datetime2(7)
                  ,0  AS IsRemoved               -- IsRemoved - bit
                FROM tbl_prtl_xWebsite where IsRemoved = 0
            ");
        }

        /// <summary>
        /// Reverses Up.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The index and foreign key go with the table, and the website rows are left as they
            // were.
            migrationBuilder.DropTable(
                name: "tbl_prtl_xWebsiteAuth");
        }
    }
}
