/*
 * Extension methods on a group-membership entry whose Type decides what its xId refers to: an
 * organization, unit, post, category, single person, everyone, or a dynamic script. GetxTitle
 * resolves a display title by loading the referenced record through a service built on the given
 * xContext. GetHtmlOfType maps the Type to a badge. SecurityChangeAccourdOnInGroupAsync gathers
 * the ids of every person the entry covers and reapplies security to each through xPeopleTool. All
 * changes stay on the shared context until a single save and commit at the end.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Service.Infrastructure.Org;

namespace velvoLix.Service.Infrastructure.Group;

public static class xInGroupTool
{
    /// <summary>
    /// Builds a fresh service on the context for the referenced kind and takes one text field from
    /// the loaded record. A missing record gives an empty string rather than null: for example, a
    /// xPeople entry whose xId matches no person yields "".
    /// </summary>
    public static string GetxTitle(this velvoLix.Model.Infrastructure.Group.xInGroup xInGroup, xContext context)
    {
        string s = "";

        switch (xInGroup.Type)
        {
            case Model.Infrastructure.Group.xInGroupType.xOrg:
                s = new xOrgService(context).GetById(xInGroup.xId)?.Title ?? "";
                break;
            case Model.Infrastructure.Group.xInGroupType.xOrgUnit:
                s = new xOrgUnitService(context).GetById(xInGroup.xId)?.Title ?? "";
                break;
            case Model.Infrastructure.Group.xInGroupType.xOrgPost:
                s = new xOrgPostService(context).GetById(xInGroup.xId)?.OrganizationalTitle ?? "";
                break;
            case Model.Infrastructure.Group.xInGroupType.xPeople:
                s = new xPeopleService(context).GetById(xInGroup.xId)?.FullName ?? "";
                break;
            case Model.Infrastructure.Group.xInGroupType.xOrgCategoty:
                s = new xOrgCategoryService(context).GetById(xInGroup.xId)?.Title ?? "";
                break;
            // This type points at no single record, so it has no title.
            case Model.Infrastructure.Group.xInGroupType.AllxPeople:
                s = "";
                break;
            // A dynamic entry's title is its script text, or empty when Script is null.
            case Model.Infrastructure.Group.xInGroupType.dynamic:
                s = xInGroup.Script ?? "";
                break;
            // Any Type value not listed above leaves the result as the empty string.
            default:
                break;
        }
        return s;
    }

    /// <summary>
    /// Returns a fixed badge for each Type. AllxPeople, xOrgCategoty and dynamic share the dark
    /// style, so only their label text tells them apart. Unlisted values fall to a danger-styled
    /// badge.
    /// </summary>
    public static string GetHtmlOfType(this velvoLix.Model.Infrastructure.Group.xInGroup xInGroup)
    {
        switch (xInGroup.Type)
        {
            case Model.Infrastructure.Group.xInGroupType.xOrg:
                return "<span class=\"badge rounded-pill bg-label-info\">سازمان</span>";
            case Model.Infrastructure.Group.xInGroupType.xOrgUnit:
                return "<span class=\"badge rounded-pill bg-label-primary\">واحد سازمانی</span>";
            case Model.Infrastructure.Group.xInGroupType.xOrgPost:
                return "<span class=\"badge rounded-pill bg-label-warning\">پست سازمانی</span>";
            case Model.Infrastructure.Group.xInGroupType.xPeople:
                return "<span class=\"badge rounded-pill bg-label-secondary\">کاربر</span>";
            case Model.Infrastructure.Group.xInGroupType.AllxPeople:
                return "<span class=\"badge rounded-pill bg-label-dark\">همه کاربران</span>";
            case Model.Infrastructure.Group.xInGroupType.xOrgCategoty:
                return "<span class=\"badge rounded-pill bg-label-dark\">رده سازمانی</span>";
            case Model.Infrastructure.Group.xInGroupType.dynamic:
                return "<span class=\"badge rounded-pill bg-label-dark\">داینامیک</span>";
            default:
                return "<span class=\"badge rounded-pill bg-label-danger\">غیره</span>";
        }
    }

    /// <summary>
    /// Every branch follows the same steps: select person ids, update each person without saving,
    /// then save and commit once. On the first failed person it returns that failure at once. Pass
    /// IsSaveChange false to batch this call inside a larger unit of work the caller saves itself.
    /// </summary>
    public async static Task<xResult> SecurityChangeAccourdOnInGroupAsync(this velvoLix.Model.Infrastructure.Group.xInGroup xInGroup, xContext context, bool IsSaveChange = true)
    {
        switch (xInGroup.Type)
        {
            case Model.Infrastructure.Group.xInGroupType.xOrgCategoty:
                // Picks people with at least one non-Personnal cover whose post belongs to the
                // category xId. A person whose only matching cover is Personnal is left out.
                var UsersOrgCategoty = new xPeopleService(context).Where(a => a.xCovers.Any(a => a.Type != Model.Cartable.xCoverType.Personnal && a.xOrgPost.xOrgCategoryId == xInGroup.xId)).ToList(a => a.Id);

                foreach (var item in UsersOrgCategoty)
                {
                    // Passing false keeps each per-person update from saving on its own, so the
                    // whole group is written in one save below.
                    var result = await xPeopleTool.SecurityChangeAccourdOnUserAsync(item, context, false);
                    // Returning here skips the save and commit, so updates to earlier people
                    // remain tracked on the context but unwritten.
                    if (!result.IsSucced) { return result; }
                }

                // An empty selection skips the save and commit even when IsSaveChange is true.
                if (IsSaveChange && UsersOrgCategoty.Count > 0)
                {
                    await context.SaveChangesAsync();
                    // Commits a transaction already open on the context, so the caller must have
                    // begun one before calling with IsSaveChange true.
                    await context.Database.CommitTransactionAsync();
                }

                return new xResult(xResultDefaults.Succed);
            case Model.Infrastructure.Group.xInGroupType.xOrg:
                // Matches through two hops, from post to unit to the unit's organization. A post
                // in any unit of organization xId qualifies.
                var UsersOrg = new xPeopleService(context).Where(a => a.xCovers.Any(a => a.Type != Model.Cartable.xCoverType.Personnal && a.xOrgPost.xOrgUnit.xOrgId == xInGroup.xId)).ToList(a => a.Id);

                foreach (var item in UsersOrg)
                {
                    var result = await xPeopleTool.SecurityChangeAccourdOnUserAsync(item, context, false);
                    if (!result.IsSucced) { return result; }
                }

                if (IsSaveChange && UsersOrg.Count > 0)
                {
                    await context.SaveChangesAsync();
                    await context.Database.CommitTransactionAsync();
                }

                return new xResult(xResultDefaults.Succed);
            case Model.Infrastructure.Group.xInGroupType.xOrgUnit:
                // Matches posts placed directly in unit xId. Posts in other units of the same
                // organization do not count.
                var UsersOrgUnit = new xPeopleService(context).Where(a => a.xCovers.Any(a => a.Type != Model.Cartable.xCoverType.Personnal && a.xOrgPost.xOrgUnitId == xInGroup.xId)).ToList(a => a.Id);

                foreach (var item in UsersOrgUnit)
                {
                    var result = await xPeopleTool.SecurityChangeAccourdOnUserAsync(item, context, false);
                    if (!result.IsSucced) { return result; }
                }

                if (IsSaveChange && UsersOrgUnit.Count > 0)
                {
                    await context.SaveChangesAsync();
                    await context.Database.CommitTransactionAsync();
                }

                return new xResult(xResultDefaults.Succed);
            case Model.Infrastructure.Group.xInGroupType.xOrgPost:
                // Matches covers on exactly post xId, excluding Personnal covers as in the other
                // branches.
                var UsersOrgPost = new xPeopleService(context).Where(a => a.xCovers.Any(a => a.Type != Model.Cartable.xCoverType.Personnal && a.xOrgPostId == xInGroup.xId)).ToList(a => a.Id);

                foreach (var item in UsersOrgPost)
                {
                    var result = await xPeopleTool.SecurityChangeAccourdOnUserAsync(item, context, false);
                    if (!result.IsSucced) { return result; }
                }

                if (IsSaveChange && UsersOrgPost.Count > 0)
                {
                    await context.SaveChangesAsync();
                    await context.Database.CommitTransactionAsync();
                }

                return new xResult(xResultDefaults.Succed);
            case Model.Infrastructure.Group.xInGroupType.xPeople:
                // Selects by primary key, so the list holds one id, or none when xId matches no
                // person.
                var UsersPeople = new xPeopleService(context).Where(a => a.Id == xInGroup.xId).ToList(a => a.Id);

                foreach (var item in UsersPeople)
                {
                    var result = await xPeopleTool.SecurityChangeAccourdOnUserAsync(item, context, false);
                    if (!result.IsSucced) { return result; }
                }

                if (IsSaveChange && UsersPeople.Count > 0)
                {
                    await context.SaveChangesAsync();
                    await context.Database.CommitTransactionAsync();
                }

                return new xResult(xResultDefaults.Succed);
            case Model.Infrastructure.Group.xInGroupType.AllxPeople:
                // No filter: every person is reprocessed, so the cost grows with the whole people
                // table.
                var UsersAllxPeople = new xPeopleService(context).Where(a => true).ToList(a => a.Id);

                foreach (var item in UsersAllxPeople)
                {
                    var result = await xPeopleTool.SecurityChangeAccourdOnUserAsync(item, context, false);
                    if (!result.IsSucced) { return result; }
                }

                if (IsSaveChange && UsersAllxPeople.Count > 0)
                {
                    await context.SaveChangesAsync();
                    await context.Database.CommitTransactionAsync();
                }

                return new xResult(xResultDefaults.Succed);
            case Model.Infrastructure.Group.xInGroupType.dynamic:
                // The Script is not read here. A dynamic entry reprocesses every person, exactly
                // like AllxPeople.
                var UsersDynamic = new xPeopleService(context).Where(a => true).ToList(a => a.Id);

                foreach (var item in UsersDynamic)
                {
                    var result = await xPeopleTool.SecurityChangeAccourdOnUserAsync(item, context, false);
                    if (!result.IsSucced) { return result; }
                }

                if (IsSaveChange && UsersDynamic.Count > 0)
                {
                    await context.SaveChangesAsync();
                    await context.Database.CommitTransactionAsync();
                }

                return new xResult(xResultDefaults.Succed);
            default:
                // A Type value not handled above also reprocesses every person.
                var UsersDefault = new xPeopleService(context).Where(a => true).ToList(a => a.Id);

                foreach (var item in UsersDefault)
                {
                    var result = await xPeopleTool.SecurityChangeAccourdOnUserAsync(item, context, false);
                    if (!result.IsSucced) { return result; }
                }

                if (IsSaveChange && UsersDefault.Count > 0)
                {
                    await context.SaveChangesAsync();
                    await context.Database.CommitTransactionAsync();
                }

                return new xResult(xResultDefaults.Succed);
        }

    }
}
