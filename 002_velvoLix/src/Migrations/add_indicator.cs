using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    public partial class add_indicator : Migration

    {
        /// <summary>
        /// Rolls the schema back by dropping both indicator tables, which discards every row in
        /// them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Keep this order: the detail table goes before the indicator table.
            migrationBuilder.DropTable(
                name: "tbl_cmn_xIndicatorDetail");

            migrationBuilder.DropTable(
                name: "tbl_cmn_xIndicator");
        }
    }
}
