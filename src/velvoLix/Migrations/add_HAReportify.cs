namespace velvoLix.Migrations {
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using velvoLix.Basic;

    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20241224154856_add_HAReportify")]
    public partial class add_HAReportify : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(
                name: "HAReportify",
                table: "tbl_ifstr_xGroup",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "HAReportify",
                table: "tbl_ifstr_xGroup");
        }
    }
}
