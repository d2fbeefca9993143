/*
 * Adds four required columns to tbl_mdl_xFlow: Title and Details text, plus the flags
 * IsSetTitleOnFlow and IsSetDetailsOnFlow. Each column is NOT NULL and carries a default, so every
 * flow row already in the table gets a value when the column appears: an empty string for the
 * texts and false for the flags. Down drops all four columns and discards their values.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20240815055716_addTitleOfProcess")]
    public partial class addTitleOfProcess : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The process title and details a flow carries (BPMN SetProcessTitle /
            // SetProcessDetails, GetTitleOfProcess / GetDetailsOfProcess); tbl_mdl_xProcess
            // already had its Title.
            migrationBuilder.AddColumn<string>(
                name: "Title",
                table: "tbl_mdl_xFlow",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            // Like Title, this column is required with an empty-string default, so existing flows
            // get "" instead of breaking the NOT NULL rule.
            migrationBuilder.AddColumn<string>(
                name: "Details",
                table: "tbl_mdl_xFlow",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            // Stored as bit, with false as the default for rows that already exist.
            migrationBuilder.AddColumn<bool>(
                name: "IsSetTitleOnFlow",
                table: "tbl_mdl_xFlow",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Defaults to false for existing flows, the same as IsSetTitleOnFlow.
            migrationBuilder.AddColumn<bool>(
                name: "IsSetDetailsOnFlow",
                table: "tbl_mdl_xFlow",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // None of the four columns references another, so the order of these drops does not
            // matter.
            migrationBuilder.DropColumn(
                name: "Title",
                table: "tbl_mdl_xFlow");

            migrationBuilder.DropColumn(
                name: "Details",
                table: "tbl_mdl_xFlow");

            migrationBuilder.DropColumn(
                name: "IsSetTitleOnFlow",
                table: "tbl_mdl_xFlow");

            migrationBuilder.DropColumn(
                name: "IsSetDetailsOnFlow",
                table: "tbl_mdl_xFlow");
        }
    }
}
