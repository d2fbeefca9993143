/*
 * Makes five columns of tbl_mdl_xPage nullable: Title, Url, CssScript, HtmlScript and JavaScript.
 * Down makes them required again. The column type stays nvarchar(max) in both directions, so only
 * the NOT NULL rule changes. Up only loosens the rule, and existing values are left as they are.
 * Down must restore NOT NULL on columns that may now hold null, so each call in Down passes an
 * empty-string default for those rows. In every call, oldClrType, oldType and oldNullable tell the
 * provider what the column looked like before the change.
 */
using velvoLix.Basic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20241122124800_changeWebsiteAndPage")]
    public partial class changeWebsiteAndPage : Migration
    {       
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only nullability changes here. Stored titles are kept.
            migrationBuilder.AlterColumn<string>(
                name: "Title",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // Url becomes optional in the same way, so a page may be saved without one.
            migrationBuilder.AlterColumn<string>(
                name: "Url",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // CssScript becomes optional, so a page need not carry any stylesheet text.
            migrationBuilder.AlterColumn<string>(
                name: "CssScript",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // HtmlScript becomes optional on the same terms.
            migrationBuilder.AlterColumn<string>(
                name: "HtmlScript",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // JavaScript becomes optional on the same terms, which is the last of the five
            // columns.
            migrationBuilder.AlterColumn<string>(
                name: "JavaScript",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The empty-string default fills Title for rows holding null. For example, a page
            // saved with a null Title after Up has Title = "" after Down, and null can no longer
            // be told apart from empty.
            migrationBuilder.AlterColumn<string>(
                name: "Title",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Url gets the same empty-string default, so pages without a URL come back with "".
            migrationBuilder.AlterColumn<string>(
                name: "Url",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Same rule for CssScript: rows holding null end up with "".
            migrationBuilder.AlterColumn<string>(
                name: "CssScript",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Same rule for HtmlScript.
            migrationBuilder.AlterColumn<string>(
                name: "HtmlScript",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Same rule for JavaScript, which restores the last of the five columns to required.
            migrationBuilder.AlterColumn<string>(
                name: "JavaScript",
                table: "tbl_mdl_xPage",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);
        }
    }
}
