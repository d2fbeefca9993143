/*
 * Entity Framework Core migration that adds a nullable ViewDefinition text column to
 * tbl_mdl_xProcessVersion on upgrade and removes it on downgrade.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240521085953_addView")]
    public partial class addView : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the column needs no default value, and rows that already exist
            // receive NULL.
            migrationBuilder.AddColumn<string>(
                name: "ViewDefinition",
                table: "tbl_mdl_xProcessVersion",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up exactly, so any ViewDefinition values stored in the meantime are lost.
            migrationBuilder.DropColumn(
                name: "ViewDefinition",
                table: "tbl_mdl_xProcessVersion");
        }
    }
}
