/*
 * An Entity Framework Core migration that adds a nullable text column, ExpireJobId, to the
 * tbl_fince_xInvoice table and drops it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20241009152049_addExpireJobIdInInvoice")]
    public partial class addExpireJobIdInInvoice : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the column can be added to a table that already has rows without
            // supplying a default, and those rows get null.
            migrationBuilder.AddColumn<string>(
                name: "ExpireJobId",
                table: "tbl_fince_xInvoice",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes the column together with any values stored in it.
            migrationBuilder.DropColumn(
                name: "ExpireJobId",
                table: "tbl_fince_xInvoice");
        }
    }
}
