using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(velvoLix.Basic.xContext))]
    [Migration("20251115170203_RemovexLogAndxDataTracking-20251115")]
    public partial class RemovexLogAndxDataTracking20251115 : Migration
    {
        /// <summary>
        /// Applying this migration deletes both tables with every row in them, so their data is
        /// permanently lost.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "tbl_cmn_xDataTracking");

            migrationBuilder.DropTable(
                name: "tbl_cmn_xLog");
        }
    }
}
