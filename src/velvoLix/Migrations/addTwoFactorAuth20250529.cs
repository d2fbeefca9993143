/*
 * Adds two non-nullable boolean columns to tbl_ifstr_xGroup through EF Core and drops them again
 * on rollback; the attributes bind it to xContext and give the id EF Core records once applied.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using velvoLix.Basic;
#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20250529172712_addTwoFactorAuth-20250529")]
    public partial class addTwoFactorAuth20250529 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get false, since a non-nullable column needs a value for rows already
            // present.
            migrationBuilder.AddColumn<bool>(
                name: "NeedTwoFactorAuth",
                table: "tbl_ifstr_xGroup",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "SendSMSOnLogin",
                table: "tbl_ifstr_xGroup",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards whatever values rows held in them.
            migrationBuilder.DropColumn(
                name: "NeedTwoFactorAuth",
                table: "tbl_ifstr_xGroup");

            migrationBuilder.DropColumn(
                name: "SendSMSOnLogin",
                table: "tbl_ifstr_xGroup");
        }
    }
}
