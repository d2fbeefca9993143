/*
 * Entity Framework Core migration that removes the LastEditOn column from tbl_mdl_xFormEntry in Up
 * and puts it back in Down.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations;

[DbContext(typeof(xContext))]
[Migration("20240506122034_RemoveLastEditOn")]
public partial class RemoveLastEditOn : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Dropping the column discards its stored values, so Down cannot restore them.
        migrationBuilder.DropColumn(
            name: "LastEditOn",
            table: "tbl_mdl_xFormEntry");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The column is non-nullable, so existing rows need a default; each row gets the minimum
        // DateTime value instead of its former value.
        migrationBuilder.AddColumn<DateTime>(
            name: "LastEditOn",
            table: "tbl_mdl_xFormEntry",
            type: "datetime2",
            nullable: false,
            defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
    }
}
