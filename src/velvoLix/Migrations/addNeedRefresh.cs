/*
 * An EF Core migration that adds a non-nullable boolean NeedRefresh column to tbl_ifstr_xPeople,
 * and removes it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240602145231_addNeedRefresh")]
    public partial class addNeedRefresh : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so rows that already exist get false from the default
            // value. Without that default, adding the column to a populated table would fail.
            migrationBuilder.AddColumn<bool>(
                name: "NeedRefresh",
                table: "tbl_ifstr_xPeople",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every stored flag. Applying Up again resets all rows to false.
            migrationBuilder.DropColumn(
                name: "NeedRefresh",
                table: "tbl_ifstr_xPeople");
        }
    }
}
