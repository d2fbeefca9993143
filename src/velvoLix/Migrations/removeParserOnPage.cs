/*
 * An Entity Framework Core migration that drops the ParserCode column from tbl_mdl_xPage when
 * applied and re-adds it as a nullable nvarchar(max) column when reverted.
 */
#pragma warning disable CS1591
#pragma warning disable CS1573
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;


namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20241018180525_removeParserOnPage")]
    public partial class removeParserOnPage : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every value stored in it, so reverting cannot bring
            // that data back.
            migrationBuilder.DropColumn(
                name: "ParserCode",
                table: "tbl_mdl_xPage");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Nullable lets existing rows get the column back without a default, so every restored
            // row holds null.
            migrationBuilder.AddColumn<string>(
                name: "ParserCode",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: true);
        }
    }
}
