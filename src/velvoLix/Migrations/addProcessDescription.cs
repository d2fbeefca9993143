/*
 * Adds an optional Description text column to tbl_mdl_xProcess, and Down drops it again. Existing
 * process rows get null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20250108124802_addProcessDescription")]
    public partial class addProcessDescription : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable with no default, so the change succeeds on a table that
            // already holds processes.
            migrationBuilder.AddColumn<string>(
                name: "Description",
                table: "tbl_mdl_xProcess",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes every stored description.
            migrationBuilder.DropColumn(
                name: "Description",
                table: "tbl_mdl_xProcess");
        }
    }
}
