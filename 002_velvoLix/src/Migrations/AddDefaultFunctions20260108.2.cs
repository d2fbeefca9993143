using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    public partial class AddDefaultFunctions20260108 : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
