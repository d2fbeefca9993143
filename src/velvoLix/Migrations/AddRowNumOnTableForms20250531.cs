/*
 * Adds a nullable integer RowNum column to every generated form table whose metadata row in
 * tbl_mdl_xForm has FormType 15 and IsCreate 1, skipping tables that already have the column; Down
 * is empty, so reverting leaves the columns in place.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20250531174145_AddRowNumOnTableForms-20250531")]
    public partial class AddRowNumOnTableForms20250531 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each table name is built as 'tbl_cf_' + Prefix + '_' + Name (Prefix "a", Name "b"
            // gives tbl_cf_a_b). ALTER TABLE cannot take a variable as the table name, so the
            // statement is built as text with QUOTENAME and run through sp_executesql. The
            // INFORMATION_SCHEMA check lets the script run again without failing.
            migrationBuilder.Sql(@"
            DECLARE @TableName NVARCHAR(128)
            DECLARE @SQL NVARCHAR(MAX)

            DECLARE TableCursor CURSOR FOR
            SELECT 'tbl_cf_' + [Prefix] + '_' + [Name]
            FROM tbl_mdl_xForm
            WHERE FormType = 15 AND IsCreate = 1

            OPEN TableCursor
            FETCH NEXT FROM TableCursor INTO @TableName

            WHILE @@FETCH_STATUS = 0
            BEGIN
                IF NOT EXISTS (
                    SELECT 1
                    FROM INFORMATION_SCHEMA.COLUMNS
                    WHERE TABLE_NAME = @TableName AND COLUMN_NAME = 'RowNum'
                )
                BEGIN
                    SET @SQL = 'ALTER TABLE ' + QUOTENAME(@TableName) + ' ADD [RowNum] INT NULL;'
                    EXEC sp_executesql @SQL
                END

                FETCH NEXT FROM TableCursor INTO @TableName
            END

            CLOSE TableCursor
            DEALLOCATE TableCursor
            ", false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
