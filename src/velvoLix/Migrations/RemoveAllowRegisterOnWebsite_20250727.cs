/*
 * Entity Framework Core migration that removes the IsAllowxPeopleRegister flag from
 * tbl_prtl_xWebsite on upgrade and re-creates it on rollback, bound to xContext.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20250727083729_RemoveAllowRegisterOnWebsite_20250727")]
    public partial class RemoveAllowRegisterOnWebsite_20250727 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so a later rollback cannot restore
            // them.
            migrationBuilder.DropColumn(
                name: "IsAllowxPeopleRegister",
                table: "tbl_prtl_xWebsite");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // A non-nullable column needs a default so existing rows can be filled, which means
            // every row comes back as false.
            migrationBuilder.AddColumn<bool>(
                name: "IsAllowxPeopleRegister",
                table: "tbl_prtl_xWebsite",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }
    }
}
