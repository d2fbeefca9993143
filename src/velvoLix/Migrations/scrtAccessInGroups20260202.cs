/*
 * Entity Framework Core migration that adds two boolean columns to the tbl_ifstr_xGroup table and
 * removes them again on rollback. Up creates both as non-nullable SQL bit columns, and Down drops
 * the same two.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20260202100434_scrtAccessInGroups-20260202")]
    public partial class scrtAccessInGroups20260202 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being non-nullable with a default of false lets this column be added to a table that
            // already has rows, each of which starts at false.
            migrationBuilder.AddColumn<bool>(
                name: "HAChangeSecurityConfig",
                table: "tbl_ifstr_xGroup",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "HAViewSecurityMonitor",
                table: "tbl_ifstr_xGroup",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping reverses Up, and any values stored in these columns are lost.
            migrationBuilder.DropColumn(
                name: "HAChangeSecurityConfig",
                table: "tbl_ifstr_xGroup");

            migrationBuilder.DropColumn(
                name: "HAViewSecurityMonitor",
                table: "tbl_ifstr_xGroup");
        }
    }
}
