/*
 * _00129Start creates RelatedId on menu items as nullable; this migration makes it NOT NULL, and
 * Down relaxes it again.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;


#nullable disable

namespace velvoLix.Migrations {
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20250623150416_SetRelatedIdInxMenuItemAsRequired-20250623")]
    public partial class SetRelatedIdInxMenuItemAsRequired20250623 : Migration {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Menu items with a NULL RelatedId are first set to the default Guid given here, so
            // the NOT NULL change succeeds on existing rows.
            migrationBuilder.AlterColumn<Guid>(
                name: "RelatedId",
                table: "tbl_mdl_xMenuItem",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
                oldClrType: typeof(Guid),
                oldType: "uniqueidentifier",
                oldNullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down only removes the NOT NULL rule. Rows that were filled with the default keep
            // that value and do not go back to NULL.
            migrationBuilder.AlterColumn<Guid>(
                name: "RelatedId",
                table: "tbl_mdl_xMenuItem",
                type: "uniqueidentifier",
                nullable: true,
                oldClrType: typeof(Guid),
                oldType: "uniqueidentifier");
        }
    }
}
