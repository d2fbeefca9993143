/*
 * Creates the schema for a tree of folders, the files stored in them and per-group folder
 * permissions, and removes it again on rollback. Up builds the folder table first, because the
 * file and permission tables both point at it. The permission table also points at
 * tbl_ifstr_xGroup, which must already exist. An index is added on every foreign-key column. Down
 * drops the two child tables before the folder table, so no remaining foreign key blocks a drop.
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
    [Migration("20240824104116_AddFTP")]
    public partial class AddFTP : Migration
    {
        public AddFTP()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Folders form a tree through xParentId, which is nullable, so a folder may have no
            // parent. IsRemoved and RemovedOn hold soft-delete state beside the creation and
            // update timestamps.
            migrationBuilder.CreateTable(
                name: "tbl_ifstr_xFtpFolder",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xParentId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsShow = table.Column<bool>(type: "bit", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_ifstr_xFtpFolder", x => x.Id);
                    // No onDelete is given, so MigrationBuilder uses NoAction. The database
                    // refuses to delete a folder while any other folder still names it as parent,
                    // so child folders must be deleted or re-parented first.
                    table.ForeignKey(
                        name: "FK_tbl_ifstr_xFtpFolder_tbl_ifstr_xFtpFolder_xParentId",
                        column: x => x.xParentId,
                        principalTable: "tbl_ifstr_xFtpFolder",
                        principalColumn: "Id");
                });

            // Attachment and AttachmentName may be null; Title and Description may not.
            migrationBuilder.CreateTable(
                name: "tbl_ifstr_xFtpFile",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFtpFolderId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Attachment = table.Column<byte[]>(type: "varbinary(max)", nullable: true),
                    AttachmentName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsShow = table.Column<bool>(type: "bit", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Files have no parent link of their own. Each file belongs to exactly one
                    // folder, since xFtpFolderId is not nullable.
                    table.PrimaryKey("PK_tbl_ifstr_xFtpFile", x => x.Id);
                    // Physically deleting a folder also deletes its files and their stored
                    // content. Setting IsRemoved deletes no rows, so it triggers no cascade.
                    table.ForeignKey(
                        name: "FK_tbl_ifstr_xFtpFile_tbl_ifstr_xFtpFolder_xFtpFolderId",
                        column: x => x.xFtpFolderId,
                        principalTable: "tbl_ifstr_xFtpFolder",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row ties one group to one folder, with an int Type and an IsEnable flag. No
            // unique index covers xGroupId and xFtpFolderId together, so the schema allows several
            // rows for the same pair.
            migrationBuilder.CreateTable(
                name: "tbl_ifstr_xFtpPermissions",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFtpFolderId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Type = table.Column<int>(type: "int", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Deleting the folder row physically also deletes every permission row that
                    // points at it.
                    table.PrimaryKey("PK_tbl_ifstr_xFtpPermissions", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_ifstr_xFtpPermissions_tbl_ifstr_xFtpFolder_xFtpFolderId",
                        column: x => x.xFtpFolderId,
                        principalTable: "tbl_ifstr_xFtpFolder",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // This requires tbl_ifstr_xGroup with an Id column to exist before Up runs.
                    // Deleting a group deletes its permission rows.
                    table.ForeignKey(
                        name: "FK_tbl_ifstr_xFtpPermissions_tbl_ifstr_xGroup_xGroupId",
                        column: x => x.xGroupId,
                        principalTable: "tbl_ifstr_xGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each foreign-key column gets its own non-unique index. This speeds lookups by folder
            // or group and the row searches that cascading deletes perform.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_ifstr_xFtpFile_xFtpFolderId",
                table: "tbl_ifstr_xFtpFile",
                column: "xFtpFolderId");

            // This index serves child-folder lookups by parent. The database also checks it when
            // refusing to delete a folder that still has children.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_ifstr_xFtpFolder_xParentId",
                table: "tbl_ifstr_xFtpFolder",
                column: "xParentId");

            // Used when listing the permissions on one folder and when cascading a folder delete.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_ifstr_xFtpPermissions_xFtpFolderId",
                table: "tbl_ifstr_xFtpPermissions",
                column: "xFtpFolderId");

            // Used when listing one group's permissions and when cascading a group delete.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_ifstr_xFtpPermissions_xGroupId",
                table: "tbl_ifstr_xFtpPermissions",
                column: "xGroupId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The file and permission tables both hold foreign keys to the folder table, so both
            // must go before it. Their order relative to each other does not matter.
            migrationBuilder.DropTable(
                name: "tbl_ifstr_xFtpFile");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xFtpPermissions");

            // This table is dropped last. Its only remaining foreign key is the one to itself, and
            // that key does not prevent the drop.
            migrationBuilder.DropTable(
                name: "tbl_ifstr_xFtpFolder");
        }
    }
}
