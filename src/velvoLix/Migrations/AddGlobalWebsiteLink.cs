#pragma warning disable IDE0300 // Simplify collection initialization
#nullable disable
using velvoLix.Basic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20240609093301_AddGlobalWebsiteLink")]
    public partial class AddGlobalWebsiteLink : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameColumn(
                 name: "HasLogin",
                 newName: "HasGlobalPage",
                 table: "tbl_prtl_xWebsite");

            migrationBuilder.AddColumn<string>(
                name: "GlobalPageLink",
                table: "tbl_prtl_xWebsite",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "GlobalPageLink",
                table: "tbl_prtl_xWebsite");

            migrationBuilder.RenameColumn(
                 name: "HasGlobalPage",
                 newName: "HasLogin",
                 table: "tbl_prtl_xWebsite");
        }
    }
}
