using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20260217201804_AddDefaultTriggers-20260217")]
    public partial class AddDefaultTriggers20260217 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // INSTEAD OF triggers replace the statement, so log updates never apply. Log deletes
            // run only when SESSION_CONTEXT AllowLogPurge converts to bit 1; a missing or
            // unconvertible value blocks them. GO splits batches because CREATE TRIGGER must start
            // one.
            migrationBuilder.Sql(@"CREATE OR ALTER TRIGGER dbo.TR_Log_BlockUpdate
ON dbo.tbl_scrty_xLog
INSTEAD OF UPDATE
AS
BEGIN
    SET NOCOUNT ON;
    RAISERROR(N'ویرایش لاگ مجاز نیست.', 16, 1);
END
GO

CREATE OR ALTER TRIGGER dbo.TR_Log_BlockDelete
ON dbo.tbl_scrty_xLog
INSTEAD OF DELETE
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @allow bit = TRY_CONVERT(bit, SESSION_CONTEXT(N'AllowLogPurge'));

    IF (@allow = 1)
    BEGIN
        DELETE L
        FROM dbo.tbl_scrty_xLog L
        INNER JOIN deleted d ON d.Id = L.Id;
        RETURN;
    END

    RAISERROR(N'حذف لاگ مجاز نیست.', 16, 1);
END
GO


CREATE OR ALTER TRIGGER dbo.TR_Values_BlockDelete
ON dbo.tbl_cmn_xValues
INSTEAD OF DELETE
AS
BEGIN
    SET NOCOUNT ON;
    RAISERROR(N'حذف در جدول Values مجاز نیست.', 16, 1);
END
GO");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
