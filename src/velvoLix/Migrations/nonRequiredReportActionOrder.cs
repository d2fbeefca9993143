/*
 * Makes the Order column of tbl_mdl_xReportAction nullable, so a report action can be stored
 * without a position. Down makes it required again and uses 0 for rows that hold null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20240522000000_nonRequiredReportActionOrder")]
    public partial class nonRequiredReportActionOrder : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The type stays int and only the NOT NULL rule is lifted, so stored orders are
            // unchanged.
            migrationBuilder.AlterColumn<int>(
                name: "Order",
                table: "tbl_mdl_xReportAction",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Example: a report action saved with a null Order after Up gets Order = 0 when Down
            // runs. It can then no longer be told apart from one explicitly ordered 0.
            migrationBuilder.AlterColumn<int>(
                name: "Order",
                table: "tbl_mdl_xReportAction",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);
        }
    }
}
