namespace velvoLix.Migrations
{
    using Microsoft.EntityFrameworkCore.Migrations;
    

    public partial class AddImport : Migration
    {

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "tbl_mdl_xImport");
        }
    }
}
