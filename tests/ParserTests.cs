/*
 * Exercises xParser, which finds x-prefixed calls such as xSum(…) anywhere in text and replaces
 * each with its result. Run fixes the culture and passes a Shamsi date convertor and a request.
 * FieldAndReport seeds a form with a File field and a report over tbl_ifstr_xPeople for tests that
 * need module files or report rows. The tests cover arithmetic, string and logic functions,
 * SkipOnError, page rendering through master pages, date conversion, org and people lookups and
 * writes, and access checks. They also cover report lists and tables, form files, indicators, and
 * PDF and Word print formats.
 */
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using velvoLix.Basic;
using velvoLix.Model.Cartable;
using velvoLix.Model.Common;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Module.Data;
using velvoLix.Model.Module.Form;
using velvoLix.Model.Portal;
using xBasic.Date;
using xBasic.Encryption;
using xBasic.Interface;
using xLogic.Parser;
using xLogic.ServiceTools.Common;

namespace tests;

public class ParserTests
{
    private static string Run(xContext context, string input, HttpContext? httpContext = null, bool skipOnError = true, bool isSystem = false)
    {
        // Fixes number formatting, so results such as 1.5 always print with a dot.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // With no request given, an empty DefaultHttpContext is passed, which carries no logged-in
        // user.
        return xParser.ProcessInput(input, context, new ShamsiDateConvertor(), httpContext ?? new DefaultHttpContext(), isSystem, SkipOnError: skipOnError);
    }

    /// <summary>
    /// A form with one field (the files' field) and a report over the people table.
    /// </summary>
    private static (xField field, xReport report) FieldAndReport(xContext context)
    {
        var module = Db.Module(context);
        var form = Db.Add(context, new xForm { xModuleId = module.Id, Prefix = "t", Name = "doc", CustomJSCode = "" });
        var field = Db.Add(context, new xField { xFormId = form.Id, Name = "File", DataType = xFieldDataType.File });
        // SqlScript names the people table, so the report's rows are xPeople rows and Mobile is
        // one of its columns.
        var report = Db.Add(context, new xReport { xModuleId = module.Id, xFormId = form.Id, Title = "people", SqlScript = "tbl_ifstr_xPeople" });
        return (field, report);
    }

    [Fact]
    public void FunctionLanguageEvaluatesNestedCallsVariablesConditionsAndQuotedArguments()
    {
        using var context = Db.Create();
        // xSetVar prints nothing and stores n, which xGetVar reads back inside xSum to give 5 + 10
        // = 15; plain text around the calls is kept.
        Assert.Equal("Total: 15", Run(context, "xSetVar(n, 5)Total: xSum(xGetVar(n), 10)"));
        // Nested calls are evaluated first: 3 × 4 = 12 and 12 / 8 = 1.5. xTrim strips the given
        // character from both ends.
        Assert.Equal("1.5|aXc|x", Run(context, "xDevide(xMultiply(3, 4), 8)|xReplace(abc, b, X)|xTrim(--x--, -)"));
        // Quoted arguments keep their commas and parentheses. The unknown xFoo is dropped because
        // Run leaves SkipOnError on.
        Assert.Equal("<p>a,b(c)</p><p></p>", Run(context, "<p>xConcat(\"a,b\", \"(c)\")</p><p>xFoo(1)</p>"));
        // Text without the x prefix stays as written even when it looks like a call.
        Assert.Equal("list.indexOf(b) = 3", Run(context, "list.indexOf(b) = xSum(1, 2)"));
        // Conditions accept comparison operators. xSwitch pairs cases with values, so b gives 2
        // and other is the default.
        Assert.Equal("big / 2 / true", Run(context, "xIf(3 > 2, big, small) / xSwitch(b, a, 1, b, 2, other) / xAnd(1 == 1, xNot(false))"));
        // xGetArray is zero-based, so index 1 of red, green, blue gives green.
        Assert.Equal("green", Run(context, "xSetArray(arr, red, green, blue)xGetArray(arr, 1)"));
        // The result is the lowercase hex HMAC-SHA256 of the first argument keyed by the second.
        Assert.Equal("88a2847ea13becba9497e1a0b5c6369f46e94f118cac68059a379d77ee573b73", Run(context, "xComputeHmacSha256(hello, secret)"));
    }

    [Fact]
    public void AFailingFunctionIsDroppedUnlessSkipOnErrorIsOff()
    {
        using var context = Db.Create();
        // With SkipOnError on, the failing call leaves no text and the rest is kept.
        Assert.Equal("after", Run(context, "xErrorIf(1==1, boom)after"));
        // With SkipOnError off, the exception surfaces and its message is xErrorIf's second
        // argument.
        Assert.Equal("boom", Assert.Throws<Exception>(() => Run(context, "xErrorIf(1==1, boom)after", skipOnError: false)).Message);
    }

    [Fact]
    public void PageSetModelLoadsThePageModelAndNothingWithoutOne()
    {
        var reportId = Guid.NewGuid();
        var page = new xViewPage { xModelId = reportId, ModelColumns = "Title Code", ModelCondition = "Id = @Id", ModelConditionValue = "Id=xQS(id)" };

        // ModelConditionValue "Id=xQS(id)" is split into the parameter name and its value
        // expression. Columns and condition are quoted, and the false flag sits between them.
        Assert.Equal($"xSetModel(model, {reportId}, \"Title Code\", false, \"Id = @Id\", \"Id\", xQS(id))", page.GetPageSetModel());
        // A page with no model gives no xSetModel call at all.
        Assert.Equal("", new xViewPage().GetPageSetModel());
    }

    [Fact]
    public void APageIsRenderedFromItsMasterPageSiteModelAndRequestForAUserAndForNone()
    {
        using var context = Db.Create();
        var person = Db.Person(context, "09121111111");
        var website = Db.Website(context);
        var login = Db.Login(context, person, website);
        login.LoginCode = "code";
        context.SaveChanges();
        // Bracketed placeholders are filled with the page title, the page body, the site title,
        // query string q and route parameter slug.
        var master = Db.Add(context, new xMasterPage { xWebsiteId = website.Id, Title = "master", HtmlScript = "<title>[page-title]</title>[page-body]|[site-title]|[qs-q]|[rp-slug]" });
        var page = new xViewPage
        {
            xViewTemplateId = master.Id, Title = "home", HtmlScript = "xGet(userislogin) xGet(userfirstname) xGetModel(model, Mobile) xQS(q) xQS(q, none)",
            xModelId = FieldAndReport(context).report.Id, ModelColumns = "Mobile", ModelCondition = "Id = @Id", ModelConditionValue = "Id=xQS(id)",
            QueryStrings = { ["q"] = "xSum(1,2)" }, RouteParams = { ["slug"] = "a%20b" }
        };
        // One request carries the login code and so a logged-in user; the other has no login.
        var user = SessionTests.Request(context, "code");
        var none = SessionTests.Request(context);
        // q holds a '<' and text that looks like a call, and id selects the person as the model
        // row.
        user.Request.QueryString = none.Request.QueryString = new QueryString("?q=a%3Cb%20xSum(1%2C2)&id=" + person.Id);

        // Request values come out HTML-encoded with parentheses escaped, so they are never run as
        // parser code. [qs-q] shows the page's own QueryStrings entry escaped and not evaluated,
        // and [rp-slug] is URL-decoded. For the logged-in user xGet gives True and the first name.
        Assert.Equal("<title>home</title>True Ali 09121111111 a&lt;b xSum&#40;1,2&#41; a&lt;b xSum&#40;1,2&#41;|site|xSum&#40;1,2&#41;|a b", xParser.ToHtml(page, context, new ShamsiDateConvertor(), user));
        // Without a user the login flag is False and the first name is empty, while the model and
        // request values stay the same.
        Assert.Equal("<title>home</title>False  09121111111 a&lt;b xSum&#40;1,2&#41; a&lt;b xSum&#40;1,2&#41;|site|xSum&#40;1,2&#41;|a b", xParser.ToHtml(page, context, new ShamsiDateConvertor(), none));
    }

    /// <summary>
    /// Reads dates as Gregorian text; only what the parser's date functions call.
    /// </summary>
    private class GregorianConvertor : IDateConvertor
    {
        public DateTime ToDateTime(string datetext) => DateTime.Parse(datetext, CultureInfo.InvariantCulture);
        public string ToText(DateTime datetime) => datetime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
        /// <summary>
        /// Only the two text conversions are implemented; any date function that reached these
        /// members would throw and fail the test.
        /// </summary>
        public string Now() => throw new NotImplementedException();
        public string ToDateYear(DateTime datetime) => throw new NotImplementedException();
        public string ToDateSeason(DateTime datetime) => throw new NotImplementedException();
        public string ToDateText(DateTime datetime) => throw new NotImplementedException();
        public string ToTimeText(DateTime datetime) => throw new NotImplementedException();
        public string ToWeekNu(DateTime datetime) => throw new NotImplementedException();
        public string ToFormatedText(DateTime datetime) => throw new NotImplementedException();
        public string ToToFullText(DateTime datetime) => throw new NotImplementedException();
    }

    [Fact]
    public void DatesAreConvertedAddedAndComparedWithTheCallersConvertor()
    {
        using var context = Db.Create();
        // Shamsi 1403/01/01 is Gregorian 2024-03-20, and adding 10 days gives 1403/01/11.
        // xDateDiff counts days from the third argument to the second: 31 days across the first
        // month.
        Assert.Equal("2024-03-20|1403/01/11 00:00:00|31", Run(context, "xToMiladi(1403/01/01)|xAddDateTime(D, 1403/01/01, 10)|xDateDiff(D, 1403/02/01, 1403/01/01)"));
        // Uses the overload that takes two Guids with GregorianConvertor, so the same functions
        // read and write Gregorian text in that convertor's format.
        Assert.Equal("2024-03-20|2024-03-21 00:00", xParser.ProcessInput("xToMiladi(2024-03-20)|xAddDateTime(D, 2024-03-20, 1)", Guid.NewGuid(), Guid.NewGuid(), context, new GregorianConvertor(), new DefaultHttpContext()));
    }

    [Fact]
    public void OrganisationListAndGroupLookupsFollowCoversPostsAndUnits()
    {
        using var context = Db.Create();
        var person = Db.Add(context, new xPeople { FirstName = "Sara", LastName = "Rad", Mobile = "09122222222", NationalId = "0012345678" });
        var org = Db.Add(context, new xOrg { Title = "org" });
        var root = Db.Add(context, new xOrgUnit { xOrgId = org.Id, Title = "root" });
        var unit = Db.Add(context, new xOrgUnit { xOrgId = org.Id, Title = "unit", xParentId = root.Id });
        var manager = Db.Add(context, new xOrgPost { xOrgUnitId = unit.Id, xPeopleId = person.Id, Code = "M1", OrganizationalTitle = "head", RespectfulTitle = "Dr head", IsManager = true });
        var post = Db.Add(context, new xOrgPost { xOrgUnitId = unit.Id, xPeopleId = person.Id, Code = "P1", OrganizationalTitle = "clerk", RespectfulTitle = "Ms clerk" });
        var cover = Db.Add(context, new xCover { xPeopleId = person.Id, xOrgPostId = post.Id, Type = xCoverType.Organizational });
        var personal = Db.Add(context, new xCover { xPeopleId = person.Id, Type = xCoverType.Personnal });
        var list = Db.Add(context, new xList { xModuleId = Db.Module(context).Id, Title = "colours" });
        var red = Db.Add(context, new xListItem { xListId = list.Id, Title = "Red", Value = "r" });
        var blue = Db.Add(context, new xListItem { xListId = list.Id, Title = "Blue", Value = "b" });
        var group = Db.Add(context, new xGroup { Name = "clerks", IsEnable = true });
        Db.Add(context, new xInGroup { xGroupId = group.Id, xId = unit.Id, Type = xInGroupType.xOrgUnit, IsEnable = true });
        // Cover and post Ids are written upper-case in the calls below; the results still come
        // back in Guid's default lower-case form.
        string c = cover.Id.ToString().ToUpper(), p = post.Id.ToString().ToUpper();

        // xGetCoverOfPeople returns the person's Personnal cover. The manager of a cover or of a
        // unit is the IsManager post in that unit. A root unit is its own parent. The people and
        // post lookups resolve back to the same person and the clerk post.
        Assert.Equal($"{cover.Id}|{personal.Id}|{manager.Id}|{manager.Id}|{root.Id}|{root.Id}|{person.Id}|{person.Id}|{post.Id}|{post.Id}",
            Run(context, $"xGetCoverOfPost({post.Id})|xGetCoverOfPeople({person.Id})|xManagerOfCover({c})|xManagerOfUnit({unit.Id})|xParentOfUnit({unit.Id})|xParentOfUnit({root.Id})|xPeopleOfCover({c})|xGetPeopleByNationalId(0012345678)|xGetPostByCode(P1)|xPostOfCover({c})"));
        // xNameOfPost gives OrganizationalTitle and xResNameOfPost gives RespectfulTitle; both
        // name-of-cover functions join first and last name with a space.
        Assert.Equal("clerk|Ms clerk|P1|09122222222|Sara|Rad|Sara Rad|Sara Rad",
            Run(context, $"xNameOfPost({p})|xResNameOfPost({p})|xCodeOfPost({p})|xMobileOfCover({c})|xFirstNameOfCover({c})|xLastNameOfCover({c})|xNameOfCover({c})|xFullNameOfCover({c})"));
        // List functions take several item Ids and join the results with commas. xIsInGroup holds
        // for the organisational cover, whose post's unit is in the group, and not for the
        // personal cover.
        Assert.Equal("r,b|Red,Blue|True|False", Run(context, $"xListValue({red.Id}, {blue.Id})|xListTitle({red.Id}, {blue.Id})|xIsInGroup(clerks, {cover.Id})|xIsInGroup(clerks, {personal.Id})"));
    }

    [Fact]
    public void PeopleAndPostsAreWrittenAndAFirstPasswordCanBeSet()
    {
        using var context = Db.Create();
        var org = Db.Add(context, new xOrg { Title = "org", Code = "10" });
        var unit = Db.Add(context, new xOrgUnit { xOrgId = org.Id, Title = "unit", Code = "20" });
        var category = Db.Add(context, new xOrgCategory { xOrgId = org.Id, Title = "staff" });

        // A short password makes xInsertPeople return empty text instead of an Id.
        Assert.Equal("", Run(context, "xInsertPeople(Ali, Sadeghi, m, 0011111111, 09123333333, a@b.c, ali, short)"));
        var id = Guid.Parse(Run(context, "xInsertPeople(Ali, Sadeghi, m, 0011111111, 09123333333, a@b.c, ali, secret123)"));
        var people = Db.Person(context, "09124444444");
        // Empty arguments are skipped, "male" maps to xPeopleGender.Male, and the last argument
        // sets a password for a person who had none.
        Run(context, $"xUpdatePeople({people.Id}, Reza, Karimi, male, 0022222222, 09124444444, r@b.c, reza, , , first123)");
        // Arguments come as name-value pairs: the mobile match finds the existing person, whose
        // username and first name are then set, and the same Id is returned.
        Assert.Equal(id, Guid.Parse(Run(context, "xInsertOrUpdatePeople(username, Mobile, mobile, 09123333333, firstname, Aliakbar)")));
        var postId = Run(context, $"xInsertPost(clerk, Mr clerk, {unit.Id}, {category.Id}, {id})");
        // Empty arguments leave their fields unchanged, so only RespectfulTitle changes.
        Run(context, $"xUpdatePost({postId}, , Mr head clerk, , , )");
        // The pairs match the existing post, whose Id is returned; code and IsManager are written
        // to it.
        Assert.Equal(postId, Run(context, $"xInsertOrUpdatePost(code, 10200000, orgunitid, {unit.Id}, ismanager, true)"));

        // Cleared so that the checks below read stored values, not tracked entities.
        context.ChangeTracker.Clear();
        var written = context.Set<xPeople>().Single(a => a.Id == id);
        var updated = context.Set<xPeople>().Single(a => a.Id == people.Id);
        var post = context.Set<xOrgPost>().Single(a => a.Id == Guid.Parse(postId));
        // Username takes the literal pair value "Mobile", and the password from the insert still
        // verifies against the stored hash and salt.
        Assert.Equal(("Aliakbar", "Mobile", true), (written.FirstName, written.Username, "secret123".VerifyPassword(written.Password!, written.PasswordSalt!)));
        Assert.Equal(("Reza", xPeopleGender.Male, true), (updated.FirstName, updated.Gender, "first123".VerifyPassword(updated.Password!, updated.PasswordSalt!)));
        Assert.Equal(("10200000", "clerk", "Mr head clerk", true), (post.Code, post.OrganizationalTitle, post.RespectfulTitle, post.IsManager));
    }

    [Fact]
    public void AccessChecksFollowTheUsersGroupsAndNoUserHasNone()
    {
        using var context = Db.Create();
        var person = Db.Person(context, "09125555555");
        var login = Db.Login(context, person, Db.Website(context));
        login.LoginCode = "code";
        var group = Db.Add(context, new xGroup { Name = "readers", IsEnable = true });
        Db.Add(context, new xInGroup { xGroupId = group.Id, xId = person.Id, Type = xInGroupType.xPeople, IsEnable = true });
        var report = FieldAndReport(context).report;
        Db.Add(context, new xReportPermission { xReportId = report.Id, xGroupId = group.Id, IsEnable = true, IsAllowViewPage = true });
        // xHAStartProcess is given an unknown process Id, so it is false for every caller.
        var input = $"xIsInGroup(readers)|xHAReport({report.Id})|xHAStartProcess({Guid.NewGuid()})";

        // The logged-in person is in readers, and that group's permission lets them view the
        // report.
        Assert.Equal("True|True|False", Run(context, input, SessionTests.Request(context, "code")));
        // Without a user, every check is false.
        Assert.Equal("False|False|False", Run(context, input, SessionTests.Request(context)));
    }

    [Fact]
    public void ReportDataFillsListsModelsTablesAndTheInsertLinkWithTheRowsTheUserMaySee()
    {
        using var context = Db.Create();
        // ReportTests.Report seeds the report, its rows, one permission and a request. That
        // permission needs IsAllowUseParser before parser functions may read the report's data.
        var report = ReportTests.Report(context, out var request);
        context.Set<xReportPermission>().Single().IsAllowUseParser = true;
        context.SaveChanges();
        // Id selects one row by Title through a model and prints its Id; when no row matches, the
        // output is empty.
        string Id(string title) => Run(context, $"xSetModel(m, {report.Id}, Title, false, \"Title = @t\", t, {title})xGetModel(m, Id)", request);
        var insertLink = $"/jupyter/form/create?fid={report.xFormId}&p=1";

        Assert.Equal("", Id("e"));
        // Condition parameters follow as name-value pairs, and a trailing empty argument is
        // accepted.
        Assert.Equal("cb 4", Run(context, $"xSetModel(m, {report.Id}, \"Title Price\", false, \"Price = @p\", p, 4, )xGetModel(m, Title) xGetModel(m, Price)", request));
        // In the row template, {__i__} is a zero-based index and {tools} is the row's link. The
        // condition keeps prices under 5 and sorts them descending, and the two numbers limit the
        // output to the first two matches, cb and bb.
        Assert.Equal($"[0 cb 4 <a href='/e/{Id("cb")}'>cb</a>][1 bb 3 <a href='/e/{Id("bb")}'>bb</a>]",
            Run(context, $"xList({report.Id}, \"Title Price\", true, \"[{{__i__}} {{title}} {{price}} {{tools}}]\", \"Price < @max\", \"[Price] DESC\", 2, 1, max, 5)", request));
        Assert.Equal(insertLink, Run(context, $"xInsertLinkReport({report.Id})", request));
        Assert.Contains($"<table id=\"table-data-report{report.Id}\"", Run(context, $"xTable.HTML({report.Id})", request));

        var script = Run(context, $"xTable.JS({report.xFormId}, {report.Id}, \"\", true, \"\", \"[Price] ASC\")", request);
        // The script passes the table's settings as JSON to datatable_load_data, and the regex
        // pulls out that first argument.
        var table = JsonDocument.Parse(Regex.Match(script, @"datatable_load_data\((.*), false, false, false\)").Groups[1].Value).RootElement;
        Assert.Equal(insertLink, table.GetProperty("insertLink").GetString());
        Assert.Equal(new[] { "Title", "Price", "Secret", "Tools" }, table.GetProperty("columns").EnumerateArray().Select(a => a.GetProperty("data").GetString()));
        // Rows are sorted by the requested ascending price, and Secret values are masked as ****.
        Assert.Equal(new[] { "b 2 ****", "bb 3 ****", "cb 4 ****" }, table.GetProperty("data").EnumerateArray().Select(a => $"{a.GetProperty("Title")} {a.GetProperty("Price")} {a.GetProperty("Secret")}"));
        Assert.Equal($"<a href='/e/{Id("b")}'>b</a>", table.GetProperty("data")[0].GetProperty("Tools").GetString());
    }

    [Fact]
    public void FormFilesAreUploadedReadCopiedAndAFailedUploadGivesNoId()
    {
        using var context = Db.Create();
        var field = FieldAndReport(context).field;

        // A file name and content in non-Latin text must come back unchanged through the copy.
        var id = Run(context, $"xUploadFormFile(یادداشت.txt, مرخصی سارا تایید شد, {field.Id})");
        var copy = Run(context, $"xCopyFormFile({id})");
        Assert.Equal("مرخصی سارا تایید شد|یادداشت.txt", Run(context, $"xGetFormFile({copy})|xGetFormFileName({copy})"));
        // The copy gets its own Id.
        Assert.NotEqual(id, copy);
        // An unknown field Id makes the upload return no file Id.
        Assert.Equal("", Run(context, $"xUploadFormFile(note.txt, hello, {Guid.NewGuid()})"));
    }

    [Fact]
    public void IndicatorNewIssuesTheNextNumber()
    {
        using var context = Db.Create();
        var indicator = Db.Add(context, new xIndicator { Title = "letters", Format = "L-{counter:000}", StartCounter = 5 });

        // With no StepCounter set, the counter goes 005 then 006.
        Assert.Equal("L-005 L-006", Run(context, $"xIndicator.New({indicator.Id}, {Guid.NewGuid()}) xIndicator.New({indicator.Id}, {Guid.NewGuid()})"));
    }

    [Fact]
    public void AnHtmlPrintFormatIsPrintedToPdfWithItsFilter()
    {
        using var context = Db.Create();
        // The HTML format is printed by the browser executable named in this setting.
        xAppSettings.Chromium_ExecutablePath = "/usr/bin/chromium";
        var field = FieldAndReport(context).field;
        var format = Db.Add(context, new xPrintFormat_html
        {
            xModuleId = field.xForm.xModuleId, Title = "letter", Description = "", pageSize = "A4",
            Data = "<html><head><title>xGetVar(name)</title></head><body><h1>xGetVar(name)</h1></body></html>"
        });

        // name=Ali sets a variable that the template reads, so the evaluated title becomes the
        // PDF's /Title entry.
        var pdf = Convert.FromBase64String(Run(context, $"xHPFPDFBase64({format.Id}, name=Ali)", skipOnError: false));
        Assert.StartsWith("%PDF-", Encoding.Latin1.GetString(pdf));
        Assert.Contains("/Title (Ali)", Encoding.Latin1.GetString(pdf));
        // The file variant stores the PDF as a module file named after the format's title and
        // returns its Id.
        var file = context.Set<xModuleFile>().Find(Guid.Parse(Run(context, $"xHPFPDFFile({format.Id}, {field.Id}, name=Ali)", skipOnError: false)))!;
        Assert.Equal(("letter.pdf", "%PDF-"), (file.OrginalFileName, Encoding.Latin1.GetString(file.Data!, 0, 5)));
    }

    [Fact]
    public void StimulsoftFormatsRegisterTheirReportRowAndVariables()
    {
        using var context = Db.Create();
        var person = Db.Person(context, "09126666666");
        var (field, report) = FieldAndReport(context);
        // The template binds a data source to the report through its Id in NameInSource with a
        // Mobile column. Its one variable holds parser code, which prints as 3.
        var template = $"{{\"ReportName\":\"card\",\"Dictionary\":{{\"DataSources\":[{{\"Name\":\"people\",\"NameInSource\":\"{report.Id}\",\"Columns\":[{{\"Name\":\"Mobile\"}}]}}],\"Variables\":[{{\"Name\":\"total\",\"Value\":\"xSum(1, 2)\"}}]}}}}";
        var format = Db.Add(context, new xPrintFormat { Name = "card", Title = "card", Description = "", Author = "", Data = Encoding.UTF8.GetBytes(template) });

        // The person Id selects the row that fills the data source.
        var pdf = Encoding.Latin1.GetString(Convert.FromBase64String(Run(context, $"xStiPDFBase64({format.Id}, {person.Id})", isSystem: true, skipOnError: false)));
        Assert.Contains("(  total = 3)", pdf);
        Assert.Contains("09126666666", pdf);
        var file = context.Set<xModuleFile>().Find(Guid.Parse(Run(context, $"xStiWordFile({format.Id}, {field.Id}, {person.Id})", isSystem: true)))!;
        // A docx is a zip, so its data starts with PK.
        Assert.Equal(("card.docx", "PK"), (file.OrginalFileName, Encoding.Latin1.GetString(file.Data!, 0, 2)));
        var failed = Assert.Throws<Exception>(() => Run(context, $"xStiWordFile({format.Id}, {Guid.NewGuid()}, {person.Id})", isSystem: true, skipOnError: false));
        // An unknown field Id makes the Word call throw a message other than an empty xResult's
        // default description.
        Assert.NotEqual(new global::xBasic.Common.xResult().Description, failed.Message);
    }
}
