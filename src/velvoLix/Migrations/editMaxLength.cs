/*
 * Registers a migration whose Up and Down run no schema operations. Applying or reverting it only
 * adds or removes its row in the EF migrations history table.
 */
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
        /// <summary>
        /// Public parameterless constructor that EF Core uses to create the migration. It does no
        /// work.
        /// </summary>
        public editMaxLength()
        {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
