/*
 * An Entity Framework Core migration that moves a bit flag from the people table to the group
 * table, and whose Down step reverses the move.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

namespace velvoLix.Migrations;

[DbContext(typeof(xContext))]
[Migration("20250529081317_addHAUseAPI-20250529")]
public partial class addHAUseAPI20250529 : Migration {

  protected override void Up(MigrationBuilder migrationBuilder) {
    // Dropping the column deletes its stored values, and Down re-adds it with false in every row
    // rather than restoring them.
    migrationBuilder.DropColumn("HAEditProfile", "tbl_ifstr_xPeople");
    // The false default fills the new column in rows that already exist.
    migrationBuilder.AddColumn<bool>("HAUseAPIKey", "tbl_ifstr_xGroup", "bit", defaultValue: false);
  }

  protected override void Down(MigrationBuilder migrationBuilder) {
    migrationBuilder.DropColumn("HAUseAPIKey", "tbl_ifstr_xGroup");
    migrationBuilder.AddColumn<bool>("HAEditProfile", "tbl_ifstr_xPeople", "bit", defaultValue: false);
  }
}
