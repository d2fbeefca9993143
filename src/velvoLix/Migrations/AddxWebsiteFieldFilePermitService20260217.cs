    /*
     * Creates, and on rollback drops, one table of permit rows, each of which may point at a
     * website, a form and a field, with add, edit and delete timestamps and an active flag. Up
     * builds the table, its three foreign keys and one index per key column. Down removes only the
     * table, which takes those keys and indexes with it.
     */
    using System;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using velvoLix.Basic;

    #nullable disable

    namespace velvoLix.Migrations
    {
        /// <inheritdoc />
        [DbContext(typeof(xContext))]
        [Migration("20260217190208_AddxWebsiteFieldFilePermitService-20260217")]
        public partial class AddxWebsiteFieldFilePermitService20260217 : Migration
        {
            /// <inheritdoc />
            protected override void Up(MigrationBuilder migrationBuilder)
            {
                // Id has no database default, so every insert must supply it. AddDate and IsActive
                // are also required, while the three link columns and the edit and delete dates
                // may be null.
                migrationBuilder.CreateTable(
                    name: "tbl_prtl_xWebsiteFieldFilePermit",
                    columns: table => new
                    {
                        Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                        xWebsiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        xFormId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        xFieldId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        AddDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                        EditDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                        DeleteDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                        IsActive = table.Column<bool>(type: "bit", nullable: false)
                    },
                    constraints: table =>
                    {
                        // The primary key is on Id alone, so two rows may hold the same website,
                        // form and field triple.
                        table.PrimaryKey("PK_tbl_prtl_xWebsiteFieldFilePermit", x => x.Id);
                        // Each foreign key targets the Id column of its principal table and passes
                        // no delete action. Because each link column is nullable, a row may
                        // reference any subset of the three, or none.
                        table.ForeignKey(
                            name: "FK_tbl_prtl_xWebsiteFieldFilePermit_tbl_mdl_xField_xFieldId",
                            column: x => x.xFieldId,
                            principalTable: "tbl_mdl_xField",
                            principalColumn: "Id");
                        table.ForeignKey(
                            name: "FK_tbl_prtl_xWebsiteFieldFilePermit_tbl_mdl_xForm_xFormId",
                            column: x => x.xFormId,
                            principalTable: "tbl_mdl_xForm",
                            principalColumn: "Id");
                        table.ForeignKey(
                            name: "FK_tbl_prtl_xWebsiteFieldFilePermit_tbl_prtl_xWebsite_xWebsiteId",
                            column: x => x.xWebsiteId,
                            principalTable: "tbl_prtl_xWebsite",
                            principalColumn: "Id");
                    });

                // Each foreign key column gets its own single-column index, so lookups and joins
                // by website, form or field each have one to use.
                migrationBuilder.CreateIndex(
                    name: "IX_tbl_prtl_xWebsiteFieldFilePermit_xFieldId",
                    table: "tbl_prtl_xWebsiteFieldFilePermit",
                    column: "xFieldId");

                migrationBuilder.CreateIndex(
                    name: "IX_tbl_prtl_xWebsiteFieldFilePermit_xFormId",
                    table: "tbl_prtl_xWebsiteFieldFilePermit",
                    column: "xFormId");

                migrationBuilder.CreateIndex(
                    name: "IX_tbl_prtl_xWebsiteFieldFilePermit_xWebsiteId",
                    table: "tbl_prtl_xWebsiteFieldFilePermit",
                    column: "xWebsiteId");
            }

            /// <inheritdoc />
            protected override void Down(MigrationBuilder migrationBuilder)
            {
                // The referenced field, form and website tables remain after this drop.
                migrationBuilder.DropTable(
                    name: "tbl_prtl_xWebsiteFieldFilePermit");
            }
        }
    }
