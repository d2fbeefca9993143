/*
 * Creates tbl_cmn_xIndicator and tbl_cmn_xIndicatorDetail. An indicator row holds Title, Format,
 * LastNumber, LastFormat, IsResetCOCF, StartCounter and StepCounter. Each detail row belongs to
 * exactly one indicator and optionally to one flow in tbl_mdl_xFlow. Both tables carry the
 * CreatedOn, UpdatedOn, RemovedOn and IsRemoved columns. The detail table is created second
 * because its foreign keys need both principal tables to exist.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20241111000000_add_indicator")]
    public partial class add_indicator : Migration

    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // LastNumber and LastFormat are nullable, so an indicator can exist before any value
            // is recorded. StartCounter, StepCounter and IsResetCOCF are required and have no
            // schema default.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_xIndicator",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Format = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LastNumber = table.Column<int>(type: "int", nullable: true),
                    LastFormat = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsResetCOCF = table.Column<bool>(type: "bit", nullable: false),
                    StartCounter = table.Column<int>(type: "int", nullable: false),
                    StepCounter = table.Column<int>(type: "int", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The Guid key has no database default, so the inserting code must supply
                    // every Id.
                    table.PrimaryKey("PK_tbl_cmn_xIndicator", x => x.Id);
                });

            // Each detail row has one required indicator reference and one optional flow
            // reference.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_xIndicatorDetail",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFlowId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xIndicatorId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Format = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_cmn_xIndicatorDetail", x => x.Id);
                    // Cascade means that physically deleting an indicator also deletes its detail
                    // rows. Setting IsRemoved is an update, not a delete, so it leaves the details
                    // in place.
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xIndicatorDetail_tbl_cmn_xIndicator_xIndicatorId",
                        column: x => x.xIndicatorId,
                        principalTable: "tbl_cmn_xIndicator",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so the delete action is no action. A flow that detail
                    // rows still point to cannot be deleted until those rows are removed or their
                    // xFlowId is cleared.
                    table.ForeignKey(
                        name: "FK_tbl_cmn_xIndicatorDetail_tbl_mdl_xFlow_xFlowId",
                        column: x => x.xFlowId,
                        principalTable: "tbl_mdl_xFlow",
                        principalColumn: "Id");
                });

            // SQL Server does not index foreign key columns by itself. These two indexes serve
            // lookups of details by flow and by indicator.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xIndicatorDetail_xFlowId",
                table: "tbl_cmn_xIndicatorDetail",
                column: "xFlowId");

            // This index also serves the cascade from tbl_cmn_xIndicator, which has to find the
            // matching detail rows.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_cmn_xIndicatorDetail_xIndicatorId",
                table: "tbl_cmn_xIndicatorDetail",
                column: "xIndicatorId");
        }

        /// <summary>
        /// Rolls the schema back by dropping both indicator tables, which discards every row in
        /// them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Keep this order: the detail table goes before the indicator table.
            migrationBuilder.DropTable(
                name: "tbl_cmn_xIndicatorDetail");

            // By this point no table references tbl_cmn_xIndicator, so it can be dropped.
            migrationBuilder.DropTable(
                name: "tbl_cmn_xIndicator");
        }
    }
}
