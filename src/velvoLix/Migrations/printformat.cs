/*
 * Creates tbl_cmn_xPrintFormat, where each row stores a named print layout as binary Data with its
 * Description, Title and Author. The usual audit and soft-delete columns are included. Down drops
 * the table and every stored layout.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240728000000_printformat")]
    public partial class printformat : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every content column, Data included, is NOT NULL with no default, so each insert
            // must supply all of them. Empty strings and zero-length byte arrays still pass.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_xPrintFormat",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Author = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Data = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // A Guid primary key only; Name carries no unique constraint, so two rows may
                    // share a name.
                    table.PrimaryKey("PK_tbl_cmn_xPrintFormat", x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Nothing else shown references this table, so it can be dropped alone.
            migrationBuilder.DropTable(
                name: "tbl_cmn_xPrintFormat");
        }
    }

}
