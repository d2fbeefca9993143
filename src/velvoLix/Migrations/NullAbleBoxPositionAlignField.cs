/*
 * Makes three integer layout columns of the field table, xBoxColumnWidth, xFieldAlign and
 * xFieldPosition, accept NULL, and Down makes them required again. The type stays int in both
 * directions, so stored values are kept as they are.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240917135600_NullAble-BoxPositionAlignField")]
    public partial class NullAbleBoxPositionAlignField : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Up only widens what the columns accept, so no existing row can make this step fail.
            // After it, a read of any of these columns can return NULL.
            migrationBuilder.AlterColumn<int>(
                name: "xBoxColumnWidth",
                table: "tbl_mdl_xField",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            migrationBuilder.AlterColumn<int>(
                name: "xFieldAlign",
                table: "tbl_mdl_xField",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            migrationBuilder.AlterColumn<int>(
                name: "xFieldPosition",
                table: "tbl_mdl_xField",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each reverse step first sets NULL values to the default 0 and then adds NOT NULL. A
            // field saved with no width, align or position comes back as 0 and can no longer be
            // told apart from one that was set to 0.
            migrationBuilder.AlterColumn<int>(
                name: "xBoxColumnWidth",
                table: "tbl_mdl_xField",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "xFieldAlign",
                table: "tbl_mdl_xField",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "xFieldPosition",
                table: "tbl_mdl_xField",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);
        }
    }
}
