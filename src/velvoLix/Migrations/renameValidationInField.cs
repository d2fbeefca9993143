using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(velvoLix.Basic.xContext))]
    [Migration("20240624112340_renameValidationInField")]
    public partial class renameValidationInField : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameColumn(
                name: "Validation",
                table: "tbl_mdl_xField",
                newName: "_validation");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameColumn(
                name: "_validation",
                table: "tbl_mdl_xField",
                newName: "Validation");
        }
    }
}
