/*
 * Gives FAQ items an optional file attachment. One binary column holds the content and one text
 * column holds its name. Both are nullable, so existing rows get null, and Down drops both along
 * with any stored files.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240824064531_addFileToxFaqItem")]
    public partial class addFileToxFaqItem : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // varbinary(max) holds the raw bytes, and the schema sets no size limit on them.
            migrationBuilder.AddColumn<byte[]>(
                name: "Attachment",
                table: "tbl_ifstr_xFaqItem",
                type: "varbinary(max)",
                nullable: true);

            // Nothing in the schema ties the name to Attachment, so either one can be null without
            // the other.
            migrationBuilder.AddColumn<string>(
                name: "AttachmentName",
                table: "tbl_ifstr_xFaqItem",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns in either order is fine, because neither depends on the other.
            migrationBuilder.DropColumn(
                name: "Attachment",
                table: "tbl_ifstr_xFaqItem");

            migrationBuilder.DropColumn(
                name: "AttachmentName",
                table: "tbl_ifstr_xFaqItem");
        }
    }
}
