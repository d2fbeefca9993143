/*
 * Adds a nullable binary Signature column to tbl_ifstr_xPeople and removes it on rollback.
 * Existing people rows get null.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20250702000000_addSignatureOnPeople")]
    public partial class addSignatureOnPeople : Migration
    {
        /// <summary>
        /// EF Core instantiates migrations through a public parameterless constructor.
        /// </summary>
        public addSignatureOnPeople()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // varbinary(max) stores the signature as raw bytes of any size. Because it is
            // nullable, people without a signature stay valid.
            migrationBuilder.AddColumn<byte[]>(
                name: "Signature",
                table: "tbl_ifstr_xPeople",
                type: "varbinary(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards all stored signatures.
            migrationBuilder.DropColumn(
                name: "Signature",
                table: "tbl_ifstr_xPeople");
        }
    }
}
