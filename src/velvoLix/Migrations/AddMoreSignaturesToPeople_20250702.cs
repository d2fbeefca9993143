/*
 * Schema migration for the people table that adds three optional binary columns, stored as byte
 * arrays, when applied. It removes the same three columns when rolled back. Up and Down mirror
 * each other, so reverting restores the table's earlier shape.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20250702160003_AddMoreSignaturesToPeople_20250702")]
    public partial class AddMoreSignaturesToPeople_20250702 : Migration
    {
        /// <summary>
        /// The new columns are nullable, so existing rows need no default value and simply hold
        /// null until a value is written.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<byte[]>(
                name: "Signature2",
                table: "tbl_ifstr_xPeople",
                type: "varbinary(max)",
                nullable: true);

            migrationBuilder.AddColumn<byte[]>(
                name: "Signature3",
                table: "tbl_ifstr_xPeople",
                type: "varbinary(max)",
                nullable: true);

            migrationBuilder.AddColumn<byte[]>(
                name: "Signature4",
                table: "tbl_ifstr_xPeople",
                type: "varbinary(max)",
                nullable: true);
        }

        /// <summary>
        /// Dropping these columns discards any bytes already stored in them, so reverting cannot be
        /// undone without data loss.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "Signature2",
                table: "tbl_ifstr_xPeople");

            migrationBuilder.DropColumn(
                name: "Signature3",
                table: "tbl_ifstr_xPeople");

            migrationBuilder.DropColumn(
                name: "Signature4",
                table: "tbl_ifstr_xPeople");
        }
    }
}
