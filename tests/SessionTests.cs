/*
 * Checks how xSession reads the login from the request cookie and what it derives from it, and how
 * xLoginTools.LoginUSW signs a profile in. Request, which ReportTests also uses, puts the context
 * as a singleton and an HttpClient factory into RequestServices. Given a login code, it adds the
 * code to the cookie under xSession.CookieName, encrypted for the cookie purpose, as the session
 * expects.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using velvoLix.Basic;
using velvoLix.Basic.Model;
using velvoLix.Model.Cartable;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Infrastructure.Org;
using xBasic.Encryption;
using xLogic.Security;
using xLogic.Session;

namespace tests;

/// <summary>
/// Tests that set the static xApp.currentxWebsite or the outside servers' addresses in xAppSettings.
/// </summary>
[CollectionDefinition("xApp")]
public class xAppCollection;

[Collection("xApp")]
public class SessionTests
{
    /// <summary>
    /// A request whose services hold the context, carrying the cookie of loginCode when given.
    /// </summary>
    internal static DefaultHttpContext Request(xContext context, string? loginCode = null)
    {
        var httpContext = new DefaultHttpContext { RequestServices = new ServiceCollection().AddSingleton(context).AddHttpClient().BuildServiceProvider() };
        if (loginCode != null)
            httpContext.Request.Headers.Cookie = $"{xSession.CookieName}={loginCode.Encrypt(xEncryptPurpose.Coockie)}";
        return httpContext;
    }

    /// <summary>
    /// Makes a group named after its level, with the given id as its only enabled member.
    /// </summary>
    static xGroup Group(xContext context, Guid member, xConfidentialityLevel level, bool isEnable = true)
    {
        var group = Db.Add(context, new xGroup { Name = level.ToString(), IsEnable = isEnable, ConfidentialityLevel = level });
        Db.Add(context, new xInGroup { xGroupId = group.Id, xId = member, IsEnable = true });
        return group;
    }

    [Fact]
    public void TheCookiesLoginGivesTheUserCoversPostsGroupsAndLevelAndNoLoginGivesNone()
    {
        using var context = Db.Create();
        var person = Db.Person(context, "09120000000");
        var unit = Db.Add(context, new xOrgUnit { xOrgId = Db.Add(context, new xOrg { Title = "org" }).Id, Title = "unit" });
        var post = Db.Add(context, new xOrgPost { xOrgUnitId = unit.Id, OrganizationalTitle = "post" });
        Db.Add(context, new xCover { xPeopleId = person.Id, xOrgPostId = post.Id, Type = xCoverType.Organizational });
        // byPerson has the person as a member, and byUnit the post's unit. The disabled group and
        // the group of an unrelated id must not count, so the set is these two and the level is
        // TopSecret, not WholeClassified.
        var byPerson = Group(context, person.Id, xConfidentialityLevel.Confidential);
        var byUnit = Group(context, unit.Id, xConfidentialityLevel.TopSecret);
        Group(context, person.Id, xConfidentialityLevel.WholeClassified, isEnable: false);
        Group(context, Guid.NewGuid(), xConfidentialityLevel.WholeClassified);
        var website = Db.Website(context);
        var login = Db.Login(context, person, website);
        login.LoginCode = "code";
        context.SaveChanges();

        var request = Request(context, "code");
        Assert.True(xSession.IsLogin(request));
        Assert.Equal((person.Id, person.FullName), (xSession.LoggedInUserGuid(request), xSession.LoggedInUser(request)!.FullName));
        Assert.Equal(2, xSession.EnablexCoversId(request).Count());
        Assert.Equal(post.Id, xSession.GetEnablexOrgPosts(request).Single().Id);
        Assert.Equal(new[] { byPerson.Id, byUnit.Id }.ToHashSet(), request.GetxGroupsId());
        Assert.Equal(xConfidentialityLevel.TopSecret, xSession.ConfidentialityLevel(request));

        // After the login has expired, four requests must all read as logged out with no groups
        // and level Normal: none at all, one without a cookie, the expired code, and an unknown
        // code.
        login.ExpireDate = DateTime.UtcNow.AddMinutes(-1);
        context.SaveChanges();
        foreach (var none in new HttpContext?[] { null, Request(context), Request(context, "code"), Request(context, "other") })
        {
            Assert.False(xSession.IsLogin(none));
            Assert.Empty(xSession.GetxGroupsId(none));
            Assert.Equal(xConfidentialityLevel.Normal, xSession.ConfidentialityLevel(none));
        }
    }

    [Fact]
    public void LoginUswSignsTheRequestInAndRegistersOnlyWhereAllowed()
    {
        using var context = Db.Create();
        var profile = new ProfileRequest { Username = "u1", NationalId = "0012345678", FirstName = "Ali", LastName = "Rezaei", Mobile = "09120000001", Email = "u1@example.com" };
        var request = Request(context);
        xApp.currentxWebsite = Db.Website(context);

        // With registration not allowed, an unknown profile is refused with Forbidden and the
        // request stays logged out; with it allowed, the profile is registered and signed in.
        Assert.Equal(System.Net.HttpStatusCode.Forbidden, xLoginTools.LoginUSW(request, context, profile, false).StatusCode);
        Assert.False(xSession.IsLogin(request));
        Assert.True(xLoginTools.LoginUSW(request, context, profile, true).IsSucced);

        Assert.Equal("0012345678", xSession.LoggedInUser(request)!.NationalId);
        // The part of Set-Cookie before the first ';' is name=value, and replaying it on a new
        // request yields the same user.
        var cookie = request.Response.Headers.SetCookie.ToString().Split(';')[0];
        var next = Request(context);
        next.Request.Headers.Cookie = cookie;
        Assert.Equal(xSession.LoggedInUserGuid(request), xSession.LoggedInUserGuid(next));
    }
}
