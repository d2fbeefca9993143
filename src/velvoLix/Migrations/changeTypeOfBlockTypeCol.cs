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
        // Left empty: the tree does not show the type blockType had before this migration.
        // The 20240521 snapshot shows only the result, nvarchar(max) NOT NULL, and
        // SecurityAddBlockUser creates the column so.
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
    }
}
