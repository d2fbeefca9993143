/*
 * Migration that relaxes three columns from NOT NULL to nullable: Title and SqlScript on
 * tbl_mdl_xReport, and EntryId on tbl_mdl_xFlow. Up applies the change and Down restores the old
 * shape. The DbContext attribute ties it to xContext, and EF Core orders migrations by the id
 * string in the Migration attribute. Each AlterColumn passes both the new settings and the old
 * ones (oldClrType, oldType, oldNullable), because the provider needs both to build the ALTER
 * statement.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using velvoLix.Basic;
#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240524000000_updateRequiedFields")]
    public partial class updateRequiedFields : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only nullability changes here; the type stays nvarchar(max), so no data is converted
            // and existing text is kept.
            migrationBuilder.AlterColumn<string>(
                name: "Title",
                table: "tbl_mdl_xReport",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            migrationBuilder.AlterColumn<string>(
                name: "SqlScript",
                table: "tbl_mdl_xReport",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // EntryId stays a uniqueidentifier but may now hold NULL, so code that reads it must
            // expect a missing value.
            migrationBuilder.AlterColumn<Guid>(
                name: "EntryId",
                table: "tbl_mdl_xFlow",
                type: "uniqueidentifier",
                nullable: true,
                oldClrType: typeof(Guid),
                oldType: "uniqueidentifier");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Going back to NOT NULL fails on rows that already hold NULL unless they get a value,
            // so defaultValue is supplied for them.
            migrationBuilder.AlterColumn<string>(
                name: "Title",
                table: "tbl_mdl_xReport",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Same reversal as Title, with the same default supplied for any NULL rows.
            migrationBuilder.AlterColumn<string>(
                name: "SqlScript",
                table: "tbl_mdl_xReport",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Reverting EntryId needs a Guid default for the same reason; any row that was NULL
            // after Up receives it.
            migrationBuilder.AlterColumn<Guid>(
                name: "EntryId",
                table: "tbl_mdl_xFlow",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
                oldClrType: typeof(Guid),
                oldType: "uniqueidentifier",
                oldNullable: true);
        }
    }
}
