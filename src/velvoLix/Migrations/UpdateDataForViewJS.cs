/*
 * Schema migration for the EF Core context named in the attributes. Up adds three optional text
 * columns to the flow-step table and three required integer columns to the field table. Down drops
 * the same six columns, so it undoes Up. EF Core runs Up when this migration is applied and Down
 * when it is rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(velvoLix.Basic.xContext))]
    [Migration("20240804153138_UpdateDataForViewJS")]
    public partial class UpdateDataForViewJS : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // nvarchar(max) and nullable, so existing step rows get NULL here and no default value
            // is needed.
            migrationBuilder.AddColumn<string>(
                name: "ParaphColor",
                table: "tbl_mdl_xFlowStep",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ParaphIcon",
                table: "tbl_mdl_xFlowStep",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ParaphTitle",
                table: "tbl_mdl_xFlowStep",
                type: "nvarchar(max)",
                nullable: true);

            // The column is non-nullable, so defaultValue 0 fills every existing field row;
            // without it, adding the column to a table that already has rows would fail.
            migrationBuilder.AddColumn<int>(
                name: "xBoxColumnWidth",
                table: "tbl_mdl_xField",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Existing rows also get 0 here.
            migrationBuilder.AddColumn<int>(
                name: "xFieldAlign",
                table: "tbl_mdl_xField",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // As above, existing rows start at 0.
            migrationBuilder.AddColumn<int>(
                name: "xFieldPosition",
                table: "tbl_mdl_xField",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column deletes any values stored in it, so a rollback loses that step
            // data.
            migrationBuilder.DropColumn(
                name: "ParaphColor",
                table: "tbl_mdl_xFlowStep");

            migrationBuilder.DropColumn(
                name: "ParaphIcon",
                table: "tbl_mdl_xFlowStep");

            migrationBuilder.DropColumn(
                name: "ParaphTitle",
                table: "tbl_mdl_xFlowStep");

            // The integer columns are dropped last, matching the order in which Up added them.
            migrationBuilder.DropColumn(
                name: "xBoxColumnWidth",
                table: "tbl_mdl_xField");

            migrationBuilder.DropColumn(
                name: "xFieldAlign",
                table: "tbl_mdl_xField");

            migrationBuilder.DropColumn(
                name: "xFieldPosition",
                table: "tbl_mdl_xField");
        }
    }
}
