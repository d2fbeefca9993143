/*
 * Adds a required Description text column to tbl_mdl_xModuleVariable, and Down removes it again,
 * losing whatever text was stored in it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20251203110310_AddDescriptionOnModuleVariable-20251202")]
    public partial class AddDescriptionOnModuleVariable20251202 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A NOT NULL column cannot be added to a table that has rows unless it has a default,
            // so SQL Server writes this default into every existing row; inserts that leave
            // Description out get the same default.
            migrationBuilder.AddColumn<string>(
                name: "Description",
                table: "tbl_mdl_xModuleVariable",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every description written since Up ran.
            migrationBuilder.DropColumn(
                name: "Description",
                table: "tbl_mdl_xModuleVariable");
        }
    }
}
