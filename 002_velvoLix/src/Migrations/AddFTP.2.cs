using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    public partial class AddFTP : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolls back the file-transfer tables in a fixed order: files, then permissions, then
            // folders last.
            migrationBuilder.DropTable(
                name: "tbl_ifstr_xFtpFile");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xFtpPermissions");

            migrationBuilder.DropTable(
                name: "tbl_ifstr_xFtpFolder");
        }
    }
}
