/*
 * Adds a required IsValid bit to tbl_scrty_xLogin. Down drops the column, discarding the stored
 * values.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;


#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20260224122027_AddIsValid-xLogin-20260224")]
    public partial class AddIsValidxLogin20260224 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A NOT NULL column needs a value for the rows already present, so false is written
            // into every existing login row. Later inserts that omit the column also get false.
            migrationBuilder.AddColumn<bool>(
                name: "IsValid",
                table: "tbl_scrty_xLogin",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "IsValid",
                table: "tbl_scrty_xLogin");
        }
    }
}
