/*
 * Entity Framework Core migration for xContext that removes the PrivateParaph column from
 * tbl_mdl_xFlowStep in Up and re-adds it as a non-nullable nvarchar(max) column in Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20260407185323_Remove-PrivateParaph-xFlowStep-20260407")]
    public partial class RemovePrivateParaphxFlowStep20260407 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so running Down later cannot bring
            // them back.
            migrationBuilder.DropColumn(
                name: "PrivateParaph",
                table: "tbl_mdl_xFlowStep");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The default value lets rows that already exist satisfy the non-null constraint when
            // the column is re-added.
            migrationBuilder.AddColumn<string>(
                name: "PrivateParaph",
                table: "tbl_mdl_xFlowStep",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");
        }
    }
}
