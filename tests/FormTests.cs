/*
 * Tests user-defined forms from start to finish. Form saves a module, a form and its fields, then
 * creates the form's physical table. The tests insert, find, update and delete rows; change
 * columns while a report view sits on the table; run xParser scripts that write rows and read
 * values through parent links; and list dropdown items for each field data type. Each test works
 * in its own Db.Create database. Tables are named from the prefix "t" and the form name, which is
 * why later rows refer to names such as tbl_cf_t_tag.
 */
using System.Data;
using System.Net;
using Microsoft.AspNetCore.Http;
using velvoLix.Basic;
using velvoLix.Model.Cartable;
using velvoLix.Model.Common;
using velvoLix.Model.Finance;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Module.Data;
using velvoLix.Model.Module.Form;
using xBasic.Date;
using xBasic.Tools;
using xLogic.Parser;
using xLogic.ServiceTools.Module.Form;

namespace tests;

/// <summary>
/// Tables of user-defined forms through xDynamicFormService and MSSqlEngine, whose T-SQL runs on
/// the SQLite stand-in.
/// </summary>
public class FormTests
{
    /// <summary>
    /// Each field gets the form's id and is saved before CreateTable runs. CreateTable is only
    /// called once every field exists, and a failure to create the table fails the test.
    /// </summary>
    public static xForm Form(xContext context, string name, params xField[] fields)
    {
        var form = Db.Add(context, new xForm { xModuleId = Db.Module(context).Id, Prefix = "t", Name = name, CustomJSCode = "" });
        foreach (var field in fields)
        {
            field.xFormId = form.Id;
            Db.Add(context, field);
        }
        Assert.True(xDynamicFormService.CreateTable(context, form).IsSucced);
        return form;
    }

    /// <summary>
    /// Row finds one row by an Id filter and casts Data to a dictionary keyed by column name. It
    /// passes the form's saved fields to Find, whereas First inside the test passes an empty list.
    /// </summary>
    static Dictionary<string, object> Row(xContext context, xForm form, Guid id) =>
        (Dictionary<string, object>)xDynamicFormService.Find(context, form, context.Set<xField>().Where(a => a.xFormId == form.Id).ToList(), new ShamsiDateConvertor(), [new() { PropertyName = "Id", PropertyValue = id }]).Data!;

    [Fact]
    public void RowsAreValidatedInsertedFoundUpdatedAndDeleted()
    {
        using var context = Db.Create();
        var form = Form(context, "order",
            new xField { Name = "Title", Title = "عنوان", IsRequired = true },
            new xField { Name = "Amount", Title = "مبلغ", DataType = xFieldDataType.Int },
            new xField { Name = "Day", Title = "روز", DataType = xFieldDataType.SDate },
            new xField { Name = "Done", Title = "انجام", DataType = xFieldDataType.Bool });

        // The required Title is left empty, which gives BadRequest. The message names the field by
        // its Title text, not by its Name.
        var empty = xDynamicFormService.Insert(context, form, new Dictionary<string, string> { { "Title", "" }, { "Amount", "1" } });
        Assert.Equal(HttpStatusCode.BadRequest, empty.StatusCode);
        Assert.Contains("عنوان", empty.Description);
        // "x" cannot go into the Int field Amount, so this insert fails.
        Assert.False(xDynamicFormService.Insert(context, form, new Dictionary<string, string> { { "Title", "a" }, { "Amount", "x" } }).IsSucced);
        // With isDraft set, the required check on Title does not block the insert. The row it adds
        // has a null Amount.
        Assert.True(xDynamicFormService.Insert(context, form, new Dictionary<string, string> { { "Title", "" } }, isDraft: true).IsSucced);

        // The key "title" is lower case and still fills the Title field. Data holds the new row's
        // Guid.
        var id = (Guid)xDynamicFormService.Insert(context, form, new Dictionary<string, string> { { "title", "a" }, { "Amount", "12" }, { "Day", "1403/01/15" }, { "Done", "true" } }).Data!;
        var row = Row(context, form, id);
        // Day comes back as the same Shamsi text that was posted, and the "true" text is read back
        // as a bool.
        Assert.Equal(("a", 12, "1403/01/15", true), ((string)row["Title"], (int)row["Amount"], (string)row["Day"], (bool)row["Done"]));

        var other = (Guid)xDynamicFormService.Insert(context, form, new Dictionary<string, string> { { "Title", "b" }, { "Amount", "13" } }).Data!;
        Dictionary<string, object> First(params xFilterOption[] options) => (Dictionary<string, object>)xDynamicFormService.Find(context, form, [], new ShamsiDateConvertor(), options.ToList()).Data!;
        // The rows ordered by Amount descending are b (13), a (12), then the draft's null.
        // Skipping one row and taking one leaves a.
        Assert.Equal("a", First(new() { PropertyName = "Amount", FilterOperator = FilterOperator.OrderByDesc }, new() { FilterOperator = FilterOperator.PagingOffsetRows, PropertyValue = 1, PropertyOtherValue = 1 })["Title"]);
        // Count returns one row holding a Count column. Convert.ToInt32 accepts whatever integer
        // type that value comes back as.
        Assert.Equal(1, Convert.ToInt32(First(new() { PropertyName = "Title", PropertyValue = "b", FilterOperator = FilterOperator.Like }, new() { FilterOperator = FilterOperator.Count })["Count"]));

        // The where clause uses the named parameter min. Amount > 1 matches a (12) and b (13) but
        // not the draft, whose Amount is null, so two results succeed.
        var updated = xDynamicFormService.Update(context, form, new Dictionary<string, string> { { "Amount", "5" }, { "Day", "1403/02/01" } }, "Amount > @min", new() { { "min", "1" } });
        Assert.Equal(2, updated.Values.Count(a => a.IsSucced));
        // Both matched rows took both new values, so the update is not limited to the first match.
        Assert.Equal((5, "1403/02/01"), ((int)Row(context, form, id)["Amount"], (string)Row(context, form, other)["Day"]));
        // A where clause on a column the table lacks gives an empty result instead of an
        // exception.
        Assert.Empty(xDynamicFormService.Update(context, form, new Dictionary<string, string> { { "Amount", "5" } }, "Missing = 1", new()));
        // Model returns the row for the id with Id as a Guid, while Row goes through a filter
        // list.
        Assert.Equal(id, xDynamicFormService.Model(context, form, [], new ShamsiDateConvertor(), id)!["Id"]);
        // Text holding a GUID is kept as posted; a look-up by an id's lower-case text still finds its row.
        var note = $"پیگیری {Guid.NewGuid()}";
        var noted = (Guid)xDynamicFormService.Insert(context, form, new Dictionary<string, string> { { "Title", note } }).Data!;
        Assert.Equal(note, First(new xFilterOption { PropertyName = "Id", PropertyValue = noted.ToString() })["Title"]);

        // After Delete, Model finds nothing for that id. Deleting an id that was never inserted
        // reports failure.
        Assert.True(xDynamicFormService.Delete(context, form, id).IsSucced);
        Assert.Null(xDynamicFormService.Model(context, form, [], new ShamsiDateConvertor(), id));
        Assert.False(xDynamicFormService.Delete(context, form, Guid.NewGuid()).IsSucced);
    }

    [Fact]
    public void ColumnsAreAddedRetypedRenamedAndDroppedUnderTheReportsView()
    {
        // The report view is created before any column changes, so each change below must leave
        // the view working.
        using var context = Db.Create();
        var note = new xField { Name = "Note", Title = "n" };
        var form = Form(context, "doc", note);
        var view = (string)xDynamicFormService.CreateReport(context, form).Data!;
        // Note is still a text column here, so the 7 is stored as text.
        Assert.True(xDynamicFormService.Insert(context, form, new Dictionary<string, string> { { "Note", "7" } }).IsSucced);
        var count = new xField { Name = "Count", Title = "c", DataType = xFieldDataType.Int };

        Assert.True(xDynamicFormService.AddColumn(context, form, count).IsSucced);
        // The new type is set on the field object in memory; ChangeTypeColumn takes that field and
        // changes the column to match.
        note.DataType = xFieldDataType.Int;
        Assert.True(xDynamicFormService.ChangeTypeColumn(context, form, note).IsSucced);
        // Rename is given the old and new names explicitly rather than reading them from the
        // field.
        Assert.True(xDynamicFormService.RenameColumn(context, form, note, "Note", "Number").IsSucced);
        Assert.True(xDynamicFormService.DropColumn(context, form, count).IsSucced);
        // Count is already gone, so dropping it a second time fails.
        Assert.False(xDynamicFormService.DropColumn(context, form, count).IsSucced);

        var table = (DataTable)xDynamicFormService.SelectSql(context, $"SELECT * FROM {view}", new Dictionary<string, string>()).Data!;
        // The view lists the fixed columns and then only Number. This shows the add, rename and
        // drop all reached it. The 7 read back as an int shows the retype converted the existing
        // value.
        Assert.Equal(new[] { "Id", "CreatedOn", "UpdatedOn", "RemovedOn", "IsRemoved", "Number" }, table.Columns.Cast<DataColumn>().Select(a => a.ColumnName));
        Assert.Equal(7, table.Rows[0]["Number"]);
    }

    [Fact]
    public void TheParserWritesRowsAndReadsColumnsThroughAParentLinkAndDefaultReports()
    {
        using var context = Db.Create();
        var city = Form(context, "city", new xField { Name = "Name", Title = "n" });
        // City points at the parent by table name and Town points at it by form id, so both kinds
        // of Relation are covered.
        var member = Form(context, "member", new xField { Name = "Title", Title = "t" }, new xField { Name = "City", Title = "c", DataType = xFieldDataType.Parent, Relation = city.TableName }, new xField { Name = "Town", Title = "w", DataType = xFieldDataType.Parent, Relation = city.Id.ToString() });
        // Each form gets a saved default report built from CreateReport's SQL. The formReport and
        // thisFormReport paths below read through these reports.
        foreach (var form in new[] { city, member })
            Db.Add(context, new xReport { xModuleId = form.xModuleId, xFormId = form.Id, IsDefault = true, SqlScript = (string)xDynamicFormService.CreateReport(context, form).Data! });
        var tehran = (Guid)xDynamicFormService.Insert(context, city, new Dictionary<string, string> { { "Name", "Tehran" } }).Data!;
        var cover = Db.Add(context, new xCover { xPeopleId = Db.Person(context, "09120000000").Id });
        // Run processes the input against the member form. entryId picks the row that ${...}
        // placeholders read from.
        string Run(string input, Guid? entryId = null) => xParser.ProcessInput(input, member.Id, entryId, context, new ShamsiDateConvertor(), new DefaultHttpContext());

        // xInsertForm takes the table, a cover id and then name/value pairs. It returns the new
        // entry's id as text.
        var entryId = Guid.Parse(Run($"xInsertForm(t_member, {cover.Id}, Title, Ali, City, {tehran}, Town, {tehran})"));
        // The xFormEntry saved for the insert records the cover it was made under.
        Assert.Equal(cover.Id, context.Set<velvoLix.Model.Module.Flow.xFormEntry>().Single(a => a.EntryId == entryId).xCoverId);
        // ${Title} reads the row's own column and ${City.Name} follows the parent link.
        // City.formReport and thisFormReport read through the default reports. Town gives the same
        // city through its form-id relation.
        Assert.Equal("Ali of Tehran (Tehran, Ali, Tehran)", Run("${Title} of ${City.Name} (${City.formReport.Name}, ${thisFormReport.Title}, ${Town.formReport.Name})", entryId));

        // The where clause matches Title against the parameter t, which is set to Ali, so the
        // row's Title becomes Reza.
        Run($"xUpdateForm(t_member, {cover.Id}, Title, Reza, where, Title = @t, t, Ali)");
        // "Shiraz" is not a row id for the parent field City. With SkipOnError false the check
        // throws, and the message names the field by its Title "c".
        Assert.Equal("لطفا c را به درستی وارد کنید.", Assert.Throws<Exception>(() => xParser.ProcessInput($"xUpdateForm(t_member, {cover.Id}, City, Shiraz, where, Title = @t, t, Reza)", context, new ShamsiDateConvertor(), new DefaultHttpContext(), SkipOnError: false)).Message);
        // Title is still Reza: the first update took effect and the failed one changed nothing.
        Assert.Equal("Reza", Run("${Title}", entryId));
    }

    [Fact]
    public void DropdownsListEachKindOfRowByTitleUnderTheFieldsConditions()
    {
        using var context = Db.Create();
        // ReportTests.Report saves the one person this test expects, which is why Single can be
        // used.
        var report = ReportTests.Report(context, out _);
        var person = context.Set<xPeople>().Single();
        var org = Db.Add(context, new xOrg { Title = "org" });
        var unit = Db.Add(context, new xOrgUnit { xOrgId = org.Id, Title = "unit" });
        var post = Db.Add(context, new xOrgPost { xOrgUnitId = unit.Id, OrganizationalTitle = "post" });
        // The cover links the person to a post in the unit. Both the unit condition and the post's
        // title depend on it.
        Db.Add(context, new xCover { xPeopleId = person.Id, xOrgPostId = post.Id, Type = xCoverType.Organizational });
        Db.Add(context, new xIndicator { Title = "serial" });
        Db.Add(context, new xProduct { Title = "pen", Unit = "u", xProductCategoryId = Db.Add(context, new xProductCategory { Title = "office" }).Id });
        Db.Add(context, new xPrintFormat { Title = "stimul", Name = "n", Description = "", Author = "", Data = [] });
        var html = Db.Add(context, new xPrintFormat_html { Title = "html", Description = "", xModuleId = report.xModuleId });
        Db.Add(context, new xGateway { Title = "bank", xAccountId = Db.Add(context, new xAccount { Title = "account" }).Id });
        var list = Db.Add(context, new xList { xModuleId = report.xModuleId, Title = "colours" });
        var red = Db.Add(context, new xListItem { xListId = list.Id, Title = "red", Order = 2 });
        Db.Add(context, new xListItem { xListId = list.Id, Title = "blue", Order = 1 });
        var tag = Form(context, "tag", new xField { Name = "Colour", Title = "c", DataType = xFieldDataType.List, Relation = list.Id.ToString(), Order = 1 }, new xField { Name = "Print", Title = "p", DataType = xFieldDataType.PrintFormat, Order = 2 });
        // The tag row stores ids for a list item and a print format. The Parent look-ups below
        // show titles in place of those ids.
        Assert.True(xDynamicFormService.Insert(context, tag, new Dictionary<string, string> { { "Colour", red.Id.ToString() }, { "Print", html.Id.ToString() } }).IsSucced);

        // Titles builds an unsaved field of the given type and reads the display titles listed
        // under the Guid.Empty key of GetListItems.
        string[] Titles(xFieldDataType type, string relation = "", string? titleField = null, string conditions = "", string values = "") =>
            new xField { DataType = type, Relation = relation, TitleField = titleField, Conditions = conditions, ConditionValues = values }
                .GetListItems(new ShamsiDateConvertor(), null!, context)[Guid.Empty].Values.ToArray();

        Assert.Equal(new[] { "Ali 09120000000 (0000***0912)" }, Titles(xFieldDataType.xPeople));
        // The condition keeps only people covered in the given unit, so an unknown unit id lists
        // nobody and the person's own unit lists him.
        Assert.Empty(Titles(xFieldDataType.xPeople, conditions: "unit=@u", values: $"u={Guid.NewGuid()}"));
        Assert.Single(Titles(xFieldDataType.xPeople, conditions: "unit=@u", values: $"u={unit.Id}"));
        Assert.Equal(new[] { "post - Ali 09120000000" }, Titles(xFieldDataType.xOrgPost));
        Assert.Equal(new[] { "org - unit" }, Titles(xFieldDataType.xOrgUnit));
        Assert.Equal(new[] { "org" }, Titles(xFieldDataType.Org));
        Assert.Equal(new[] { "serial" }, Titles(xFieldDataType.IndicatorList));
        Assert.Equal(new[] { "office - pen" }, Titles(xFieldDataType.Product));
        // Both print format kinds appear in one list, sorted by title.
        Assert.Equal(new[] { "html", "stimul" }, Titles(xFieldDataType.PrintFormat));
        Assert.Equal(new[] { "site" }, Titles(xFieldDataType.Website));
        Assert.Equal(new[] { "bank" }, Titles(xFieldDataType.Gateways));
        // Blue has Order 1 and red has Order 2.
        Assert.Equal(new[] { "blue", "red" }, Titles(xFieldDataType.List, list.Id.ToString()));
        Assert.Equal(new[] { "cb", "e" }, Titles(xFieldDataType.Parent, "tbl_cf_t_item", "Title", "Price > @min", "min=3"));
        // A Parent field on the tag table shows the list item's title and the print format's
        // title, not the ids stored in the row.
        Assert.Equal(new[] { "red" }, Titles(xFieldDataType.Parent, "tbl_cf_t_tag", "Colour"));
        Assert.Equal(new[] { "html" }, Titles(xFieldDataType.Parent, "tbl_cf_t_tag", "Print"));
        // For the Report type, Relation holds the report's id, and the condition is applied to the
        // report's rows.
        Assert.Equal(new[] { "a", "b" }, Titles(xFieldDataType.Report, report.Id.ToString(), "Title", "Price < @max", "max=3"));

        // A Table field returns the child form's columns in Order. Each List column carries its
        // own items.
        var columns = new xField { DataType = xFieldDataType.Table, Relation = "tbl_cf_t_tag" }.GetTableColumns(new ShamsiDateConvertor(), null!, context)!.Values;
        Assert.Equal(new[] { "Colour", "Print" }, columns.Select(a => a.name));
        Assert.Equal(new[] { "blue", "red" }, columns.First().listItems![Guid.Empty].Values);
    }
}
