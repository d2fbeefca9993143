/*
 * Swaps one column on the tbl_scrty_xLogin table: Up drops the integer tryPasswordCount and adds a
 * non-nullable bit IsSuccess, while Down undoes both steps in reverse order.
 */
#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20260130161506_ChangexLogin-RemoveTryPassword-AddIsSuccess")]
    public partial class ChangexLoginRemoveTryPasswordAddIsSuccess : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored count, so Down has no values to bring
            // back.
            migrationBuilder.DropColumn(
                name: "tryPasswordCount",
                table: "tbl_scrty_xLogin");

            // The column is non-nullable with a default of true, so every existing row is marked
            // successful when it is added.
            migrationBuilder.AddColumn<bool>(
                name: "IsSuccess",
                table: "tbl_scrty_xLogin",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The last step of Up is undone first.
            migrationBuilder.DropColumn(
                name: "IsSuccess",
                table: "tbl_scrty_xLogin");

            // Every row gets 0 here, since Up discarded the earlier counts.
            migrationBuilder.AddColumn<int>(
                name: "tryPasswordCount",
                table: "tbl_scrty_xLogin",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }
    }
}
