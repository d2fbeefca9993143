/*
 * Adds a non-null integer ChangePasswordSycle to the group table and a nullable datetime2
 * LastPasswordChanged to the people table; Down drops both columns again.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20250729164553_AddChangePasswordSycle_20250729")]
    public partial class AddChangePasswordSycle_20250729 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The cycle is counted from the person's last password change (xParser sets
            // LastPasswordChanged).
            migrationBuilder.AddColumn<int>(
                name: "ChangePasswordSycle",
                table: "tbl_ifstr_xGroup",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Nullable with no default, so every existing people row holds NULL here until a value
            // is written.
            migrationBuilder.AddColumn<DateTime>(
                name: "LastPasswordChanged",
                table: "tbl_ifstr_xPeople",
                type: "datetime2",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards each group's stored value, so reapplying Up leaves every group at
            // 0.
            migrationBuilder.DropColumn(
                name: "ChangePasswordSycle",
                table: "tbl_ifstr_xGroup");

            // Any recorded change dates are lost; after Up runs again, all rows start as NULL.
            migrationBuilder.DropColumn(
                name: "LastPasswordChanged",
                table: "tbl_ifstr_xPeople");
        }
    }
}
