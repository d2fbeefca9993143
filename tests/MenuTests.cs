/*
 * Covers xMenu and xMenuItem. BuildMenuTree turns each item's SubTitle path into folder nodes, and
 * GetHtmlOfType labels a show type. SetUrlHelper builds links for each item type. HasAccess
 * decides visibility from xApp.currentxWebsite, the lists of Ids and group Ids passed in, and
 * permission rows. Joins the "xApp" collection because it writes xApp.currentxWebsite.
 */
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Module.Data;
using velvoLix.Model.Module.Form;
using velvoLix.Model.Module.Menu;
using velvoLix.Model.Module.Process;
using velvoLix.Service.Module.Proccess;
using velvoLix.Service.Module.Menu;

namespace tests;

[Collection("xApp")]
public class MenuTests
{
    [Fact]
    public void BuildMenuTreeNestsItemsByTheirFolderPathAndBadgesShowTheMenuPlace()
    {
        // SubTitle is a slash-separated folder path. A leading slash does not start a new root:
        // "/a" ends up in the same "a" folder as "a/b".
        var menu = new xMenu
        {
            xMenuItems = new[]
            {
                new xMenuItem { Title = "one", SubTitle = "a/b" },
                new xMenuItem { Title = "two", SubTitle = "/a" },
                new xMenuItem { Title = "three" },
            }
        };

        var tree = menu.BuildMenuTree();

        // The top level holds folder a and the item that has no path, in the order they first
        // appear.
        Assert.Equal(new[] { "a", "three" }, tree.Select(a => a.Title));
        // Inside a, folder b (from "a/b") comes before item two.
        Assert.Equal(new[] { "b", "two" }, tree[0].SubItems.Select(a => a.Title));
        Assert.Equal("one", tree[0].SubItems[0].SubItems.Single().Title);
        // The login show type yields HTML containing its label.
        Assert.Contains("منو صفحه لاگین", new xMenu { showType = xMenuShowType.LoginMenu }.GetHtmlOfType());
    }

    [Fact]
    public void LinksAndAccessFollowItemTypeWebsiteAndPermissions()
    {
        using var context = Db.Create();
        var module = Db.Module(context);
        var page = Db.Add(context, new xPage { xModuleId = module.Id, Url = "home" });
        // Page links use the page's Url, form links pass RelatedId as fid, and both append
        // QueryString.
        Assert.Equal("/jupyter/page/home?x=1", new xMenuItem { ItemType = xMenuItemType.Page, RelatedId = page.Id, QueryString = "x=1" }.SetUrlHelper(context));
        Assert.Equal($"/jupyter/form/List?fid={page.Id}&x=1", new xMenuItem { ItemType = xMenuItemType.Form, RelatedId = page.Id, QueryString = "x=1" }.SetUrlHelper(context));

        var menu = Db.Add(context, new xMenu { Title = "m", Icon = "i" });
        var website = Db.Website(context);
        Db.Add(context, new xMenuInWebsite { xMenuId = menu.Id, xWebsiteId = website.Id });
        var other = new xMenuItem { xMenuId = menu.Id, ItemType = xMenuItemType.Other, Url = "/x" };
        // A website other than the one tied to the menu through xMenuInWebsite denies an Other
        // item; switching back to that website allows it.
        xApp.currentxWebsite = Db.Website(context);
        Assert.False(other.HasAccess(new(), new(), context));
        xApp.currentxWebsite = website;
        Assert.True(other.HasAccess(new(), new(), context));

        var form = Db.Add(context, new xForm { xModuleId = module.Id, CustomJSCode = "" });
        var report = Db.Add(context, new xReport { xModuleId = module.Id, xFormId = form.Id });
        var group = Db.Add(context, new xGroup { Title = "g" });
        Db.Add(context, new xReportPermission { xReportId = report.Id, xGroupId = group.Id, IsAllowViewPage = true });
        var item = new xMenuItem { xMenuId = menu.Id, ItemType = xMenuItemType.Report, RelatedId = report.Id };
        // A report item needs its Id in the first list and a group in the second that holds a view
        // permission on it; if either is missing the result is false.
        Assert.True(item.HasAccess(new() { report.Id }, new() { group.Id }, context));
        Assert.False(item.HasAccess(new() { report.Id }, new(), context));
        Assert.False(item.HasAccess(new(), new() { group.Id }, context));

        // A process shows once a version is published the way the engine runs it.
        var process = Db.Add(context, new xProcess { xModuleId = module.Id, Title = "p", IsEnable = true });
        Db.Add(context, new xProcessPermission { xProcessId = process.Id, xGroupId = group.Id, PermissionType = xProcessPermissionType.User, IsEnable = true });
        var start = new xMenuItem { xMenuId = menu.Id, ItemType = xMenuItemType.Process, RelatedId = process.Id };
        // The version must be inserted through xProcessVersionService with Published type before
        // the item can be seen.
        Assert.True(new xProcessVersionService(context).Insert(new xProcessVersion { xProcessId = process.Id, Type = PublishType.Published, ProcessDefinition = "<definitions/>" }).IsSucced);
        // Like reports, a process item needs its Id in the first list and a group with an enabled
        // User permission in the second.
        Assert.True(start.HasAccess(new() { process.Id }, new() { group.Id }, context));
    }
}
