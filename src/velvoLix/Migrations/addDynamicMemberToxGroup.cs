/*
 * Adds a nullable Script text column to tbl_ifstr_xInGroup and drops it again on rollback.
 * Existing group rows get null, so no default value is needed.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20250215095446_addDynamicMemberToxGroup")]
    public partial class addDynamicMemberToxGroup : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The script that picks the members of a dynamic group (xInGroupType.dynamic).
            migrationBuilder.AddColumn<string>(
                name: "Script",
                table: "tbl_ifstr_xInGroup",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored script. Running Up again brings the column
            // back empty (null) for all rows.
            migrationBuilder.DropColumn(
                name: "Script",
                table: "tbl_ifstr_xInGroup");
        }
    }
}
