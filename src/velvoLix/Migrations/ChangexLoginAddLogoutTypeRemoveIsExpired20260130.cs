/*
 * Schema migration for the EF Core context xContext: Up replaces a bit column on tbl_scrty_xLogin
 * with an int LogoutType column, drops NeedRefresh from tbl_ifstr_xPeople and adds SourceContext
 * to tbl_scrty_xLog, and Down undoes each change.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations;

[DbContext(typeof(xContext))]
[Migration("20260130151917_ChangexLogin-AddLogoutType-RemoveIsExpired-20260130")]
public partial class ChangexLoginAddLogoutTypeRemoveIsExpired20260130 : Migration {
    protected override void Up(MigrationBuilder migrationBuilder) {
        // Dropping these columns discards their stored values, so running Down later cannot bring
        // them back.
        migrationBuilder.DropColumn(
            name: "IsExpired",
            table: "tbl_scrty_xLogin");

        migrationBuilder.DropColumn(
            name: "NeedRefresh",
            table: "tbl_ifstr_xPeople");

        // Existing login rows get 0 here, because the column is non-null.
        migrationBuilder.AddColumn<int>(
            name: "LogoutType",
            table: "tbl_scrty_xLogin",
            type: "int",
            nullable: false,
            defaultValue: 0);

        // Nullable, so existing log rows keep null here.
        migrationBuilder.AddColumn<string>(
            name: "SourceContext",
            table: "tbl_scrty_xLog",
            type: "nvarchar(max)",
            nullable: true);
    }

    protected override void Down(MigrationBuilder migrationBuilder) {
        migrationBuilder.DropColumn(
            name: "LogoutType",
            table: "tbl_scrty_xLogin");

        migrationBuilder.DropColumn(
            name: "SourceContext",
            table: "tbl_scrty_xLog");

        // Re-added columns hold false in every row rather than their earlier values.
        migrationBuilder.AddColumn<bool>(
            name: "IsExpired",
            table: "tbl_scrty_xLogin",
            type: "bit",
            nullable: false,
            defaultValue: false);

        migrationBuilder.AddColumn<bool>(
            name: "NeedRefresh",
            table: "tbl_ifstr_xPeople",
            type: "bit",
            nullable: false,
            defaultValue: false);
    }
}
