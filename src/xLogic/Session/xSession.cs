using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using System.Security.Cryptography;
using velvoLix.Basic;
using velvoLix.Basic.Model;
using velvoLix.Model.Cartable;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Module.Data;
using velvoLix.Model.Module.Process;
using velvoLix.Model.Security;
using velvoLix.Service.Security;
using xBasic.Encryption;

namespace xLogic.Session;

/// <summary>
/// The current user of a request: the live xLogin whose LoginCode the request's cookie carries
/// (protected with xEncrypt, purpose Coockie), its person, covers, posts, groups and
/// confidentiality level. Every member accepts a null HttpContext (timer jobs, messages thrown
/// inside the engine) and then answers as for a request with no user. The login is looked up once
/// per request and kept in HttpContext.Items; xContext comes from HttpContext.RequestServices.
/// </summary>
public static class xSession
{
    public const string CookieName = "xLogin";
    private const string ItemsKey = "xSession.";

    /// <summary>
    /// Makes login the request's current login: the cookie goes out with the response and the
    /// rest of this request already sees it.
    /// </summary>
    public static void SetLogin(HttpContext httpContext, xLogin login)
    {
        httpContext.Response.Cookies.Append(CookieName, login.LoginCode.Encrypt(xEncryptPurpose.Coockie),
            new CookieOptions { HttpOnly = true, Secure = httpContext.Request.IsHttps, SameSite = SameSiteMode.Lax, Expires = login.ExpireDate });
        foreach (var key in httpContext.Items.Keys.OfType<string>().Where(a => a.StartsWith(ItemsKey)).ToList())
            httpContext.Items.Remove(key);
        httpContext.Items[ItemsKey + nameof(xLogin)] = login;
    }

    private static T Cached<T>(HttpContext httpContext, string name, Func<xContext, T> read, T none)
    {
        if (httpContext.Items.TryGetValue(ItemsKey + name, out var value))
            return (T)value!;
        var context = httpContext.RequestServices?.GetService<xContext>();
        var result = context == null ? none : read(context);
        httpContext.Items[ItemsKey + name] = result;
        return result;
    }

    /// <summary>
    /// The live, successful login of the request, with its person; null when there is none.
    /// </summary>
    public static xLogin? CurrentLogin(HttpContext? httpContext)
    {
        if (httpContext == null)
            return null;
        return Cached<xLogin?>(httpContext, nameof(xLogin), context =>
        {
            string code;
            try
            {
                code = (httpContext.Request.Cookies[CookieName] ?? "").Decrypt(xEncryptPurpose.Coockie);
            }
            catch (CryptographicException)
            {
                return null;
            }
            if (code == "")
                return null;
            var now = DateTime.UtcNow;
            return new xLoginService(context).Include(nameof(xLogin.xPeople))
                .FirstOrDefault(a => a.LoginCode == code && a.IsSuccess && !a.IsRemoved && a.ExpireDate > now && a.xPeopleId != null);
        }, null);
    }

    public static bool IsLogin(HttpContext? httpContext) => LoggedInUser(httpContext) != null;

    public static xPeople? LoggedInUser(HttpContext? httpContext)
    {
        var people = CurrentLogin(httpContext)?.xPeople;
        return people != null && people.IsEnable && !people.IsRemoved ? people : null;
    }

    public static Guid LoggedInUserGuid(HttpContext? httpContext) => LoggedInUser(httpContext)?.Id ?? Guid.Empty;

    /// <summary>
    /// The user's covers that are not removed and not ended, with their posts.
    /// </summary>
    public static IEnumerable<xCover> xCovers(HttpContext? httpContext)
    {
        var peopleId = LoggedInUserGuid(httpContext);
        if (peopleId == Guid.Empty)
            return new List<xCover>();
        return Cached(httpContext!, nameof(xCovers), context => context.Set<xCover>().Include(a => a.xOrgPost).ThenInclude(a => a!.xOrgUnit)
            .Where(a => a.xPeopleId == peopleId && !a.IsRemoved && !a.IsEnd).ToList(), new List<xCover>());
    }

    public static IEnumerable<Guid> EnablexCoversId(HttpContext? httpContext) =>
        xCovers(httpContext).Where(a => a.isEnable).Select(a => a.Id).ToList();

    /// <summary>
    /// The enabled posts the user holds through enabled organisational covers.
    /// </summary>
    public static List<xOrgPost> GetEnablexOrgPosts(HttpContext? httpContext) =>
        xCovers(httpContext).Where(a => a.isEnable && a.Type == xCoverType.Organizational && a.xOrgPost != null && a.xOrgPost.IsEnable && !a.xOrgPost.IsRemoved)
            .Select(a => a.xOrgPost!).DistinctBy(a => a.Id).ToList();

    /// <summary>
    /// Enabled groups with an enabled membership for the user: every user (AllxPeople), the person
    /// itself, or the post, unit, organisation or category of one of the user's enabled posts.
    /// </summary>
    public static IEnumerable<xGroup> GetxGroups(HttpContext? httpContext)
    {
        var peopleId = LoggedInUserGuid(httpContext);
        if (peopleId == Guid.Empty)
            return new List<xGroup>();
        var ids = new HashSet<Guid> { peopleId };
        foreach (var post in GetEnablexOrgPosts(httpContext))
            AddIdsOf(post, ids);
        return Cached(httpContext!, nameof(GetxGroups), context => context.xInGroups
            .Where(a => a.IsEnable && !a.IsRemoved && a.xGroup.IsEnable && !a.xGroup.IsRemoved && (a.Type == xInGroupType.AllxPeople || ids.Contains(a.xId)))
            .Select(a => a.xGroup).ToList().DistinctBy(a => a.Id).ToList(), new List<xGroup>());
    }

    // A post is a member through itself, its unit, its category and its unit's organisation.
    private static void AddIdsOf(xOrgPost post, HashSet<Guid> ids)
    {
        ids.Add(post.Id);
        ids.Add(post.xOrgUnitId);
        if (post.xOrgCategoryId != null) ids.Add(post.xOrgCategoryId.Value);
        if (post.xOrgUnit != null) ids.Add(post.xOrgUnit.xOrgId);
    }

    public static HashSet<Guid> GetxGroupsId(this HttpContext? httpContext) => GetxGroups(httpContext).Select(a => a.Id).ToHashSet();

    /// <summary>
    /// Ids of what the user's groups are enabled on: processes (user permission), reports and
    /// their forms, dashboards and pages.
    /// </summary>
    public static HashSet<Guid> GetPermissionsId(HttpContext? httpContext)
    {
        var groupsId = GetxGroupsId(httpContext);
        if (groupsId.Count == 0)
            return new HashSet<Guid>();
        return Cached(httpContext!, nameof(GetPermissionsId), context =>
        {
            var ids = context.Set<xProcessPermission>().Where(a => a.IsEnable && a.PermissionType == xProcessPermissionType.User && groupsId.Contains(a.xGroupId)).Select(a => a.xProcessId).ToHashSet();
            foreach (var report in context.Set<xReportPermission>().Where(a => a.IsEnable && groupsId.Contains(a.xGroupId)).Select(a => new { a.xReportId, a.xReport.xFormId }).ToList())
            {
                ids.Add(report.xReportId);
                ids.Add(report.xFormId);
            }
            ids.UnionWith(context.Set<xDashboardPermission>().Where(a => a.IsEnable && groupsId.Contains(a.xGroupId)).Select(a => a.xDashboardId));
            ids.UnionWith(context.Set<xPagePermission>().Where(a => a.IsEnable && groupsId.Contains(a.xGroupId)).Select(a => a.xPageId));
            return ids;
        }, new HashSet<Guid>());
    }

    /// <summary>
    /// The highest confidentiality level among the user's groups; Normal for no user.
    /// </summary>
    public static xConfidentialityLevel ConfidentialityLevel(HttpContext? httpContext) =>
        GetxGroups(httpContext).Select(a => a.ConfidentialityLevel).DefaultIfEmpty(xConfidentialityLevel.Normal).Max();

    /// <summary>
    /// The user's enabled covers (only xCoverId, when given) whose groups hold an enabled
    /// permission on a report of the form that grants an enabled Insert action of that report.
    /// As in the parser's IsInGroup, a personal cover stands for the person and an
    /// organisational cover for its post, unit, organisation and category.
    /// </summary>
    public static ICollection<xCover> GetCoversAccessInsertForm(Guid formId, Guid? xCoverId, HttpContext? httpContext, xContext context)
    {
        var result = new List<xCover>();
        var covers = xCovers(httpContext).Where(a => a.isEnable && (xCoverId == null || a.Id == xCoverId)).ToList();
        if (covers.Count == 0)
            return result;
        var permissions = context.Set<xReportPermission>().Where(a => a.IsEnable && a.xReport.xFormId == formId)
            .Select(a => new { a.xGroupId, a.xReportId, a.ActionLink }).ToList();
        var inserts = context.Set<xReportAction>().Where(a => a.IsEnable && a.Type == xReportActionType.Insert && (a.xReportId == null || a.xReport!.xFormId == formId))
            .Select(a => new { a.xReportId, a.Title }).ToList();
        var groupsOf = context.xInGroups.Where(a => a.IsEnable && !a.IsRemoved && a.xGroup.IsEnable && !a.xGroup.IsRemoved)
            .Select(a => new { a.xGroupId, a.xId, a.Type }).ToList();
        foreach (var cover in covers)
        {
            var ids = new HashSet<Guid>();
            if (cover.Type == xCoverType.Personnal)
                ids.Add(cover.xPeopleId);
            else if (cover.xOrgPost != null)
                AddIdsOf(cover.xOrgPost, ids);
            var groupsId = groupsOf.Where(a => (a.Type == xInGroupType.AllxPeople && cover.Type == xCoverType.Personnal) || ids.Contains(a.xId)).Select(a => a.xGroupId).ToHashSet();
            if (permissions.Any(p => groupsId.Contains(p.xGroupId) && inserts.Any(i => (i.xReportId == null || i.xReportId == p.xReportId) && (p.ActionLink?.Contains(i.Title) ?? false))))
                result.Add(cover);
        }
        return result;
    }
}
