namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(velvoLix.Basic.xContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20250513203112_AlterNationalIdRequired_20250513")]
    /// <inheritdoc />
    public partial class AlterNationalIdRequired_20250513 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // xPeople maps NationalId as a string that starts empty and is never null, so the
            // column becomes required (people without one hold '') and loses its 10-character
            // cap. The website flag that AddNationalIdRequired_20250513 added stays nullable, as
            // xWebsite maps it.
            migrationBuilder.AlterColumn<string>(
                name: "NationalId",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(10)",
                oldMaxLength: 10,
                oldNullable: true);
        }

        /// <inheritdoc />
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AlterColumn<string>(
                name: "NationalId",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(10)",
                maxLength: 10,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");
        }
    }
}
