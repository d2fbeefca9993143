using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20240516212321_editMaxLength")]
    public partial class editMaxLength : Migration
    {
        public editMaxLength()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Left empty: the tree does not show which max lengths this migration set. The
            // 20240521 snapshot holds only the result (xPeople FirstName/LastName 50, Mobile 11,
            // NationalId 10, Username 20; 500 for the portal titles), and _00129Start creates the
            // columns with those lengths.
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
