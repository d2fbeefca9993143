/*
 * Reads one report through xReportTool as a page, as System, and as Excel and JSON exports. Report
 * prepares five rows priced 1 to 5 and a report condition Price > @min with min=1, which drops "a"
 * for every caller. It adds three columns, with Secret at TopSecret, above the group's
 * Confidential level, plus edit and insert actions. The request it returns carries the login
 * cookie, so the permission condition, the masking and the action list all follow from that login.
 */
using System.Data;
using System.Net;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using OfficeOpenXml;
using velvoLix.Basic;
using velvoLix.Basic.Model;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Module.Data;
using velvoLix.Model.Module.Form;
using xBasic.Date;
using xBasic.Tools;
using xLogic.ServiceTools.Module.Report;

namespace tests;

/// <summary>
/// Reports over the view of a form's table, read by a logged-in user whose group may view and
/// export the rows that are not "e", through the T-SQL xReportTool writes on the SQLite stand-in.
/// </summary>
[Collection("xApp")]
public class ReportTests
{
    public static xReport Report(xContext context, out HttpContext request)
    {
        var form = FormTests.Form(context, "item", new xField { Name = "Title", Title = "t" }, new xField { Name = "Price", Title = "p", DataType = xFieldDataType.Int }, new xField { Name = "Secret", Title = "s" });
        foreach (var (title, price) in new[] { ("a", 1), ("b", 2), ("bb", 3), ("cb", 4), ("e", 5) })
            Assert.True(xDynamicFormService.Insert(context, form, new Dictionary<string, string> { { "Title", title }, { "Price", price.ToString() }, { "Secret", "x" } }).IsSucced);
        // Data of CreateReport is the form's SQL that the report reads from; the condition and its
        // value are bound as @min = 1.
        var report = Db.Add(context, new xReport { xModuleId = form.xModuleId, xFormId = form.Id, Title = "items", SqlScript = (string)xDynamicFormService.CreateReport(context, form).Data!, Conditions = "Price > @min", ConditionValues = "min=1" });
        // Secret's TopSecret level is above the group's Confidential, so that user sees it as
        // "****", while System sees the value.
        foreach (var (name, order, level) in new[] { ("Title", 1, xConfidentialityLevel.Normal), ("Price", 2, xConfidentialityLevel.Normal), ("Secret", 3, xConfidentialityLevel.TopSecret) })
            Db.Add(context, new xReportColumn { xReportId = report.Id, Name = name, Title = name, DisplayTitle = "_" + name, Order = order, ConfidentialityLevel = level, IsEnable = true });
        // {Id} and {Title} are filled in per row, and the result is put in the row's Tools column.
        Db.Add(context, new xReportAction { xReportId = report.Id, Title = "edit", Type = xReportActionType.Edit, IsEnable = true, ActionLink = "<a href='/e/{Id}'>{Title}</a>" });
        // The insert action's "p=1" is appended to the form's create link.
        Db.Add(context, new xReportAction { xReportId = report.Id, Title = "add", Type = xReportActionType.Insert, IsEnable = true, ActionLink = "p=1" });

        var person = Db.Person(context, "09120000000");
        // "code" is the login code that SessionTests.Request encrypts into the cookie.
        Db.Login(context, person, Db.Website(context)).LoginCode = "code";
        var group = Db.Add(context, new xGroup { Name = "g", IsEnable = true, ConfidentialityLevel = xConfidentialityLevel.Confidential });
        Db.Add(context, new xInGroup { xGroupId = group.Id, xId = person.Id, Type = xInGroupType.xPeople, IsEnable = true });
        // The permission names both actions by title in ActionLink and hides "e" through
        // Conditions.
        Db.Add(context, new xReportPermission { xReportId = report.Id, xGroupId = group.Id, IsEnable = true, IsAllowViewPage = true, IsAllowExport = true, Conditions = "Title <> 'e'", ActionLink = "edit,add" });
        request = SessionTests.Request(context, "code");
        return report;
    }

    [Fact]
    public void APageOfTheUsersRowsWithMaskedColumnsActionLinksAndTheInsertLink()
    {
        using var context = Db.Create();
        var report = Report(context, out var request);
        var parameters = new Dictionary<string, string>();
        // FilterToQuery turns "Title:b" into a condition and puts its values into parameters; both
        // go to GetReport. The rows left are b(2), bb(3) and cb(4): "a" fails Price > 1 and "e"
        // fails the permission. Sorted by Price and cut into pages of 2, page 2 holds only cb.
        var like = "Title:b".FilterToQuery(parameters);

        var result = xReportTool.GetReport(new ShamsiDateConvertor(), context, report.Id, GetReportType.PageView, NeedActions: true, conditions: like, orders: "[Price] ASC", pageNum: 2, pagesize: 2, parameters: parameters, httpContext: request);

        Assert.True(result.IsSucced, result.Description);
        var data = (xReportServiceDataHelper)result.Data!;
        var row = data.dataTable.Rows.Cast<DataRow>().Single();
        Assert.Equal(("cb", 4, "****"), ((string)row["Title"], (int)row["Price"], (string)row["Secret"]));
        Assert.Equal($"<a href='/e/{row["Id"]}'>cb</a>", row["Tools"]);
        Assert.Equal($"/jupyter/form/create?fid={report.xFormId}&p=1", data.insertLink);
    }

    [Fact]
    public void NoGroupIsForbiddenAndSystemReadsEveryRowWithItsActions()
    {
        using var context = Db.Create();
        var report = Report(context, out _);

        // With no request there is no login and so no group, and PageView is Forbidden.
        Assert.Equal(HttpStatusCode.Forbidden, xReportTool.GetReport(new ShamsiDateConvertor(), context, report.Id, GetReportType.PageView).StatusCode);

        // System skips the permission and the masking, so "e" comes back and Secret is "x"; "a"
        // stays out because of the report condition. Sorted by Price DESC this gives e, cb, bb, b.
        var data = (xReportServiceDataHelper)xReportTool.GetReport(new ShamsiDateConvertor(), context, report.Id, GetReportType.System, NeedActions: true, orders: "[Price] DESC").Data!;
        Assert.Equal(new[] { "e", "cb", "bb", "b" }, data.dataTable.Rows.Cast<DataRow>().Select(a => (string)a["Title"]));
        Assert.Equal("x", data.dataTable.Rows[0]["Secret"]);
        Assert.Equal("<a href='/e/" + data.dataTable.Rows[0]["Id"] + "'>e</a>", data.dataTable.Rows[0]["Tools"]);
    }

    [Fact]
    public void ExportsAsAWorkbookAndAsJsonUnderTheDisplayTitles()
    {
        using var context = Db.Create();
        var report = Report(context, out var request);

        // Without a column list every enabled column is exported: column A precedes the display
        // titles, row 2 is "b" with a masked Secret, and the four rows are the header plus three
        // permitted rows.
        var exported = xReportTool.GetExcelOf(new ShamsiDateConvertor(), context, report.Id, orders: "[Price] ASC", httpContext: request);
        Assert.True(exported.IsSucced, exported.Description);
        using var package = new ExcelPackage(((xReportServiceDataHelper)exported.Data!).stream);
        var sheet = package.Workbook.Worksheets["items"];
        Assert.Equal(new[] { "شناسه", "_Title", "_Price", "_Secret", "b", "2", "****" }, new[] { "A1", "B1", "C1", "D1", "B2", "C2", "D2" }.Select(a => sheet.Cells[a].Text));
        Assert.Equal(4, sheet.Dimension.End.Row);
        Assert.All(new[] { 2, 3 }, a => Assert.InRange(sheet.Column(a).Width, 10, 50));
        Assert.True(sheet.View.RightToLeft);
        // Listing "Title, CreatedOn" keeps only those columns: Title under its display title, and
        // CreatedOn, which has no report column, under its own name.
        var listed = xReportTool.GetExcelOf(new ShamsiDateConvertor(), context, report.Id, "Title, CreatedOn", orders: "[Price] ASC", httpContext: request);
        Assert.True(listed.IsSucced, listed.Description);
        using var chosenSheets = new ExcelPackage(((xReportServiceDataHelper)listed.Data!).stream);
        Assert.Equal(new[] { "_Title", "CreatedOn" }, new[] { "B1", "C1" }.Select(a => chosenSheets.Workbook.Worksheets["items"].Cells[a].Text));

        // JSON rows are keyed by display title and hold the same three permitted rows in Price
        // order.
        var json = (xReportServiceDataHelper)xReportTool.GetJsonOf(new ShamsiDateConvertor(), context, report.Id, "Title", orders: "[Price] ASC", httpContext: request).Data!;
        var rows = JsonDocument.Parse(json.stream).RootElement;
        Assert.Equal(new[] { "b", "bb", "cb" }, rows.EnumerateArray().Select(a => a.GetProperty("_Title").GetString()));
        var chosen = (xReportServiceDataHelper)xReportTool.GetJsonOf(new ShamsiDateConvertor(), context, report.Id, "Title, Secret, CreatedOn", orders: "[Price] ASC", httpContext: request).Data!;
        var first = JsonDocument.Parse(chosen.stream).RootElement[0];
        // Listed columns keep their masking in JSON, and CreatedOn is present too.
        Assert.Equal(("b", "****", true), (first.GetProperty("_Title").GetString(), first.GetProperty("_Secret").GetString(), first.TryGetProperty("CreatedOn", out _)));
    }
}
