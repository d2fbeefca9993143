/*
 * An Entity Framework Core migration that adds a non-nullable "HAEditProfile" bit column to the
 * people and group tables, with Down removing both again.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20250527153008_addHAEditProfile-20250527")]
    public partial class addHAEditProfile20250527 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The false default lets a non-nullable column be added to a table that already has
            // rows, each of which gets false.
            migrationBuilder.AddColumn<bool>(
                name: "HAEditProfile",
                table: "tbl_ifstr_xPeople",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "HAEditProfile",
                table: "tbl_ifstr_xGroup",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards any values stored in them, so rolling back and
            // reapplying resets every row to false.
            migrationBuilder.DropColumn(
                name: "HAEditProfile",
                table: "tbl_ifstr_xPeople");

            migrationBuilder.DropColumn(
                name: "HAEditProfile",
                table: "tbl_ifstr_xGroup");
        }
    }
}
