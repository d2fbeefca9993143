/*
 * Lets the NationalId column of the people table hold NULL while keeping its ten-character limit,
 * and Down makes it required again.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20240923113931_NonRequieredxPeopleNationalId")]
    public partial class NonRequieredxPeopleNationalId : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only nullability changes. Type and length stay nvarchar(10), so SQL Server still
            // rejects a value longer than ten characters.
            migrationBuilder.AlterColumn<string>(
                name: "NationalId",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(10)",
                maxLength: 10,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(10)",
                oldMaxLength: 10);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Before adding NOT NULL, EF Core's SQL Server generator sets rows holding NULL to the
            // default given here, so people saved without a NationalId do not block the rollback.
            migrationBuilder.AlterColumn<string>(
                name: "NationalId",
                table: "tbl_ifstr_xPeople",
                type: "nvarchar(10)",
                maxLength: 10,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(10)",
                oldMaxLength: 10,
                oldNullable: true);
        }
    }
}
