/*
 * Migration that creates the tbl_cmn_xValues table and then adds INSTEAD OF triggers to it and to
 * tbl_scrty_xLog. Updates on the log are always refused. Deletes on the log go through only for a
 * session that has opted in. Deletes on tbl_cmn_xValues are always refused. Down removes the table
 * only, so the log triggers outlive a rollback.
 */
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
            // The last trigger guards tbl_cmn_xValues, which no earlier migration creates; it is
            // created here so that the trigger has its table.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_xValues",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Value1 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Value2 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Value3 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Value4 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the only key, and no column has a default, so inserts must supply
                    // every non-nullable value, CreatedOn included.
                    table.PrimaryKey("PK_tbl_cmn_xValues", x => x.Id);
                });

            // CREATE TRIGGER must open its own batch; the SQL Server provider splits this string
            // on the GO lines into separate batches. Because each trigger is INSTEAD OF, the
            // original statement never runs, so rows stay unchanged unless the trigger acts
            // itself. A log delete proceeds only after the session calls sp_set_session_context
            // with AllowLogPurge = 1. A missing or unconvertible value gives NULL, the test fails,
            // and a severity-16 error is raised.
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
            // The log triggers stay; dropping the table takes its trigger with it.
            migrationBuilder.DropTable(
                name: "tbl_cmn_xValues");
        }
    }
}
