/*
 * Runs xImportMain.Import_To_ximportTBL end to end against a real xContext. Each test builds an
 * Excel workbook in memory with Workbook, then stores an xImport row through Import that points at
 * a form, the workbook, an optional zip of files and a column map. It then runs the import and
 * checks the form's table, the xFormEntry rows, the import's State and Proceeding, and the error
 * workbook. The first test mixes inserts, an update by Id, list, parent, report, bool and file
 * columns, and one failing row. The second test uses CancelAfterFirstRow to write a cancel into
 * tbl_mdl_xImport while the import is running.
 */
using System.Data;
using System.Data.Common;
using System.IO.Compression;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Newtonsoft.Json;
using OfficeOpenXml;
using velvoLix.Basic;
using velvoLix.Model.Cartable;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Module.Form;
using xLogic.ServiceTools.Common;

namespace tests;

/// <summary>
/// Excel import into a form's table through xImportMain, on the SQLite stand-in.
/// </summary>
[Collection("xApp")]
public class ImportTests
{
    /// <summary>The user's cancel, stored once the import (from Commits = 0 on) has committed its first row.</summary>
    class CancelAfterFirstRow : DbTransactionInterceptor
    {
        /// <summary>
        /// Starts at int.MinValue so that commits made while the test is still seeding never reach
        /// 2. The test sets it to 0 just before the import, so the second commit after that runs
        /// the update once; later commits give 3, 4 and so on and skip it.
        /// </summary>
        public int Commits = int.MinValue;
        public override void TransactionCommitted(DbTransaction transaction, TransactionEndEventData eventData)
        {
            if (++Commits != 2)
                return;
            // Runs a raw command on the context's own connection, so the new State lands in the
            // table without passing through the change tracker. The update has no WHERE, so it
            // hits every xImport row; the test holds only one.
            using var command = eventData.Context!.Database.GetDbConnection().CreateCommand();
            command.CommandText = $"UPDATE tbl_mdl_xImport SET State = {(int)ImportState.Canceled}";
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Writes each string from A1 down: rows[i][j] goes to sheet row i + 1, column j + 1, on a
    /// sheet named "data", which matches the SheetName that Import sets. Rows may differ in length,
    /// and short rows leave cells empty.
    /// </summary>
    static byte[] Workbook(params string[][] rows)
    {
        // EPPlus needs a license context set before an ExcelPackage is used.
        ExcelPackage.LicenseContext = LicenseContext.Commercial;
        using var package = new ExcelPackage();
        var sheet = package.Workbook.Worksheets.Add("data");
        for (var i = 0; i < rows.Length; i++)
            for (var j = 0; j < rows[i].Length; j++)
                sheet.Cells[i + 1, j + 1].Value = rows[i][j];
        return package.GetAsByteArray();
    }

    /// <summary>
    /// Records_Table maps each field name to a pair of its zero-based sheet column and an empty
    /// string. The cancel test maps Id to -1 because its sheet has no Id column. The first xCover
    /// in the table becomes the import's cover, so one must exist before the call. A null archive
    /// is stored as an empty byte array.
    /// </summary>
    static xImport Import(xContext context, xForm form, byte[] workbook, Dictionary<string, int> columns, byte[]? archive = null) =>
        Db.Add(context, new xImport
        {
            xFormId = form.Id, xCoverId = context.Set<xCover>().First().Id, SheetName = "data", Title = "i", Description = "", Excel_col = "", log_content = "",
            UploadFile_byte = workbook, RaRFile_byte = archive ?? [], ExcelError_byte = [],
            Records_Table = JsonConvert.SerializeObject(columns.ToDictionary(a => a.Key, a => new KeyValuePair<int, string>(a.Value, ""))),
        });

    [Fact]
    public async Task RowsAreInsertedOrUpdatedByIdWithTitlesTogglesAndFilesAndFailedRowsGoToTheErrorWorkbook()
    {
        using var context = Db.Create();
        var report = ReportTests.Report(context, out _);
        var list = Db.Add(context, new xList { xModuleId = report.xModuleId, Title = "colours" });
        var red = Db.Add(context, new xListItem { xListId = list.Id, Title = "red" });
        var form = FormTests.Form(context, "order",
            new xField { Name = "Title", Title = "t" },
            new xField { Name = "Colour", Title = "c", DataType = xFieldDataType.List, Relation = list.Id.ToString() },
            new xField { Name = "Item", Title = "i", DataType = xFieldDataType.Parent, Relation = "tbl_cf_t_item", TitleField = "Title" },
            new xField { Name = "Product", Title = "p", DataType = xFieldDataType.Report, Relation = report.Id.ToString(), TitleField = "Title" },
            new xField { Name = "Done", Title = "d", DataType = xFieldDataType.Bool },
            new xField { Name = "Photo", Title = "f", DataType = xFieldDataType.File });
        // This seeded row's Id is written in the sheet's second data row, so that row must update
        // it rather than insert.
        var old = (Guid)xDynamicFormService.Insert(context, form, new Dictionary<string, string> { { "Title", "old" } }).Data!;
        // This Id is not yet in the table, and the row carrying it is expected to be inserted with
        // that Id kept.
        var given = Guid.NewGuid();
        using var archive = new MemoryStream();
        // leaveOpen true keeps the MemoryStream usable after the zip is disposed. Disposing the
        // zip first writes its directory, so archive.ToArray then returns a complete zip.
        using (var zip = new ZipArchive(archive, ZipArchiveMode.Create, true))
            await using (var entry = zip.CreateEntry("docs/a.txt").Open())
                entry.Write("hello"u8);
        // Sheet row 2 inserts a list item by title, a parent title, a report row title, a Persian
        // yes for Done and a backslash path into the zip. Row 3 updates the seeded row, and row 4
        // inserts with the given Id. Row 5 names a list item that does not exist and must fail.
        var import = Import(context, form, Workbook(
            ["Id", "Title", "Colour", "Item", "Product", "Done", "Photo"],
            ["", "new", "red", "bb", "cb", "بله", "\\docs\\a.txt"],
            [old.ToString(), "changed", "", "", "", "no", ""],
            [given.ToString(), "given", "", "", "", "", ""],
            ["", "bad", "purple", "", "", "", ""]),
            new() { { "Id", 0 }, { "Title", 1 }, { "Colour", 2 }, { "Item", 3 }, { "Product", 4 }, { "Done", 5 }, { "Photo", 6 } }, archive.ToArray());

        await new xImportMain(context).Import_To_ximportTBL(import.Id);

        import = context.Set<xImport>().AsNoTracking().Single();
        // One failed row makes the whole import end as FailedCantRetry, while Proceeding still
        // reaches 100.
        Assert.Equal((ImportState.FailedCantRetry, 100f), (import.State, import.Proceeding));
        var rows = ((DataTable)xDynamicFormService.SelectSql(context, "SELECT * FROM tbl_cf_t_order", new Dictionary<string, string>()).Data!).Rows.Cast<DataRow>().ToDictionary(a => (string)a["Title"]);
        // Exactly three rows remain: "changed" replaced "old", and the "bad" row was never
        // written.
        Assert.Equal(new[] { "changed", "new", "given" }.Order(), rows.Keys.Order());
        Assert.Equal(given, rows["given"]["Id"]);
        var added = rows["new"];
        Assert.Equal((red.Id, true), (added["Colour"], added["Done"]));
        // The parent column's text "bb" is stored as an Id, which must point to a tbl_cf_t_item
        // row with that title.
        Assert.Equal("bb", xDynamicFormService.SelectSql(context, "SELECT Title FROM tbl_cf_t_item WHERE Id = @Id", new Dictionary<string, string> { { "Id", added["Item"].ToString()! } }).Data is DataTable item ? item.Rows[0][0] : null);
        // Photo holds a module file Id, and that file's data must be the zip entry's contents,
        // found from the sheet's backslash path.
        Assert.Equal("hello", System.Text.Encoding.UTF8.GetString(context.Set<xModuleFile>().Single(a => a.Id == Guid.Parse((string)added["Photo"])).Data!));
        // Only the two inserted rows have an xFormEntry; neither the seeded row nor its update
        // adds one.
        Assert.Equal(new[] { given, (Guid)added["Id"] }.Order(), context.Set<xFormEntry>().Select(a => a.EntryId).AsEnumerable().Order());

        using var errors = new ExcelPackage(new MemoryStream(import.ExcelError_byte));
        var sheet = errors.Workbook.Worksheets[0];
        // The error sheet holds one row per failed record: A2 is its sheet row number 5, C2 its
        // Title, and I2 a message that names the bad value.
        Assert.Equal(("5", "bad"), (sheet.Cells["A2"].Text, sheet.Cells["C2"].Text));
        Assert.Contains("purple", sheet.Cells["I2"].Text);
        // A header plus the single failed row, so the sheet's used range ends at row 2.
        Assert.Equal(2, sheet.Dimension.End.Row);
    }

    [Fact]
    public async Task ACancelStopsTheImportAfterTheRowInHand()
    {
        var cancel = new CancelAfterFirstRow();
        using var context = Db.Create(cancel);
        Db.Person(context, "09120000000");
        var form = FormTests.Form(context, "note", new xField { Name = "Title", Title = "t" });
        // With Id mapped to -1 every row is an insert; four rows mean each row is worth 25 percent
        // of Proceeding.
        var import = Import(context, form, Workbook(["Title"], ["a"], ["b"], ["c"], ["d"]), new() { { "Id", -1 }, { "Title", 0 } });
        // Reset only after seeding, so that just the commits made by the import are counted.
        cancel.Commits = 0;

        await new xImportMain(context).Import_To_ximportTBL(import.Id);

        import = context.Set<xImport>().AsNoTracking().Single();
        // The import stops after one of four rows, giving Proceeding 25, and the Canceled state
        // written by the interceptor is kept.
        Assert.Equal((ImportState.Canceled, 25f), (import.State, import.Proceeding));
        var row = ((DataTable)xDynamicFormService.SelectSql(context, "SELECT * FROM tbl_cf_t_note", new Dictionary<string, string>()).Data!).Rows.Cast<DataRow>().Single();
        // The single row that was written still got its form entry.
        Assert.Equal(row["Id"], context.Set<xFormEntry>().Single().EntryId);
    }
}
