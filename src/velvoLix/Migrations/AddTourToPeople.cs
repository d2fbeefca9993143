/*
 * Adds a non-nullable bit column, IsSeenTour, to tbl_ifstr_xPeople in Up and drops it in Down,
 * keeping the schema reversible.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using velvoLix.Basic;

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240920173216_AddTourToPeople")]
    public partial class AddTourToPeople : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The false default gives existing rows a value, which a non-nullable column added to
            // a populated table needs.
            migrationBuilder.AddColumn<bool>(
                name: "IsSeenTour",
                table: "tbl_ifstr_xPeople",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback discards every stored IsSeenTour value; re-applying Up resets all rows to
            // false.
            migrationBuilder.DropColumn(
                name: "IsSeenTour",
                table: "tbl_ifstr_xPeople");
        }
    }
}
