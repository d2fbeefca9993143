namespace velvoLix.Migrations;

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

/// <inheritdoc />
[DbContext(typeof(xContext))]
[Migration("20240517130222_changeTypeOfBlockTypeCol")]
public partial class changeTypeOfBlockTypeCol : Migration {
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
    }
}
