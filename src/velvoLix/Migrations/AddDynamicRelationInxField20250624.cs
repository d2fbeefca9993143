using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20250624175523_AddDynamicRelationInxField-20250624")]
    public partial class AddDynamicRelationInxField20250624 : Migration
    {

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "DynamicRelation",
                table: "tbl_mdl_xField",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "IsDynamicRelation",
                table: "tbl_mdl_xField",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "DynamicRelation",
                table: "tbl_mdl_xField");

            migrationBuilder.DropColumn(
                name: "IsDynamicRelation",
                table: "tbl_mdl_xField");
        }
    }
}
