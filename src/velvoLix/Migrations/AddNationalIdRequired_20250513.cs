/*
 * Entity Framework Core migration for xContext that adds a nullable boolean column
 * IsNationalIdRequired to tbl_prtl_xWebsite in Up and removes it in Down; the Migration
 * attribute's timestamped ID orders it among the other migrations.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using velvoLix.Basic;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20250513200431_AddNationalIdRequired_20250513")]
    public partial class AddNationalIdRequired_20250513 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, existing rows get NULL and no default value is
            // needed.
            migrationBuilder.AddColumn<bool>(
                name: "IsNationalIdRequired",
                table: "tbl_prtl_xWebsite",
                type: "bit",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up, and any values stored in the column are lost.
            migrationBuilder.DropColumn(
                name: "IsNationalIdRequired",
                table: "tbl_prtl_xWebsite");
        }
    }
}
