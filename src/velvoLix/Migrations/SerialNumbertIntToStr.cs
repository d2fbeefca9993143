/*
 * Changes the invoice SerialNumber column from int to nvarchar(max), and Down converts it back.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace velvoLix.Migrations;

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using velvoLix.Basic;

/// <inheritdoc />
[DbContext(typeof(xContext))]
[Migration("20241209113650_SerialNumbertIntToStr")]
public partial class SerialNumbertIntToStr : Migration {
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Existing numbers become their decimal text, so 42 turns into '42'. The column now
        // compares as text, which puts '10' before '9' in a sort.
        migrationBuilder.AlterColumn<string>(
            name: "SerialNumber",
            table: "tbl_fince_xInvoice",
            type: "nvarchar(max)",
            nullable: false,
            oldClrType: typeof(int),
            oldType: "int");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Going back to int fails if any row holds text SQL Server cannot convert to an integer,
        // such as 'A-12'.
        migrationBuilder.AlterColumn<int>(
            name: "SerialNumber",
            table: "tbl_fince_xInvoice",
            type: "int",
            nullable: false,
            oldClrType: typeof(string),
            oldType: "nvarchar(max)");
    }
}
