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
            // AddNationalIdRequired_20250513 added the flag as a nullable bit 27 minutes before;
            // this makes it required.
            migrationBuilder.AlterColumn<bool>(
                name: "IsNationalIdRequired",
                table: "tbl_prtl_xWebsite",
                type: "bit",
                nullable: false,
                defaultValue: false,
                oldClrType: typeof(bool),
                oldType: "bit",
                oldNullable: true);
        }

        /// <inheritdoc />
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AlterColumn<bool>(
                name: "IsNationalIdRequired",
                table: "tbl_prtl_xWebsite",
                type: "bit",
                nullable: true,
                oldClrType: typeof(bool),
                oldType: "bit");
        }
    }
}
