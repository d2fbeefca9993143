/*
 * An Entity Framework Core migration for xContext that adds a nullable text column, OrderDropDown,
 * to tbl_mdl_xField and removes it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240625134707_AddOrderDropDownToField")]
    public partial class AddOrderDropDownToField : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, existing rows receive null and no default value is
            // needed.
            migrationBuilder.AddColumn<string>(
                name: "OrderDropDown",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up, and any values stored in the column are lost.
            migrationBuilder.DropColumn(
                name: "OrderDropDown",
                table: "tbl_mdl_xField");
        }
    }
}
