/*
 * Adds a non-nullable bit column HAInvoices to tbl_ifstr_xGroup when the migration is applied, and
 * removes it on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(xContext)), global::Microsoft.EntityFrameworkCore.Migrations.Migration("20241127090318_AddHAInvoices")]
    public partial class AddHAInvoices : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows need a value for a non-nullable column, so the false default fills
            // them and the add can succeed.
            migrationBuilder.AddColumn<bool>(
                name: "HAInvoices",
                table: "tbl_ifstr_xGroup",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback discards every stored HAInvoices value, and running Up again sets the
            // column to false in every row.
            migrationBuilder.DropColumn(
                name: "HAInvoices",
                table: "tbl_ifstr_xGroup");
        }
    }
}
