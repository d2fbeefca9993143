/*
 * Adds a nullable LinkTo text column to tbl_mdl_xField. Existing field rows get null, and Down
 * drops the column along with its contents.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Text.Json;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240721090646_addLinkTo_xField")]
    public partial class addLinkTo_xField : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable and has no default, so rows already in the table need no
            // value.
            migrationBuilder.AddColumn<string>(
                name: "LinkTo",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any LinkTo values written after Up ran are lost here.
            migrationBuilder.DropColumn(
                name: "LinkTo",
                table: "tbl_mdl_xField");
        }
    }
}
