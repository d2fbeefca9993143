/*
 * Runs a full USW sign-on round trip against stubbed outside servers. The website gets an SSO auth
 * record with client credentials, and the request carries an in-memory session. The authorize URL
 * from SendRequest is fetched without following redirects, so the Location header holds the code
 * and state. Verify must refuse a state that doesn't match and leave the user logged out. It must
 * then accept the returned state and log the stubbed user in.
 */
using System.Net;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Session;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Stubs;
using velvoLix.Basic;
using velvoLix.Model.Portal;
using xLogic.Session;
using xLogic.SSO;

namespace tests;

/// <summary>
/// xunit runs tests in the same collection one at a time, which keeps tests that set static xApp
/// and xAppSettings values from overwriting each other.
/// </summary>
[Collection("xApp")]
public class SsoTests
{
    [Fact]
    public void UswSignOnLogsTheUserInAndRefusesAReturnWithAnotherState()
    {
        using var servers = new OutsideServers(new[] { new UswUser { Username = "u1", NationalId = "0012345678", FirstName = "Ali", LastName = "Rezaei", Mobile = "09120000001", Email = "u1@example.com" } }).Start();
        // A static setting that points USWSSO at the stub servers instead of a real address.
        xAppSettings.USW_BaseAddress = servers.BaseAddress;
        using var context = Db.Create();
        var website = Db.Website(context);
        website.Url = "http://localhost/";
        Db.Add(context, new xWebsiteAuth { xWebsiteId = website.Id, Title = "usw", xAuthType = xAuthType.SSO, xAuthSubType = xAuthSubType.SSO_USW, AllowRegister = true, SSOclient_id = "client", SSOclient_secret = "secret" });
        xApp.currentxWebsite = website;
        var request = SessionTests.Request(context);
        // DistributedSession over a memory cache gives the request a working ISessionFeature
        // without session middleware, so the session-based calls below have somewhere to read and
        // write.
        request.Features.Set<ISessionFeature>(new SessionFeature { Session = new DistributedSession(new MemoryDistributedCache(Options.Create(new MemoryDistributedCacheOptions())), "s", TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(1), () => true, NullLoggerFactory.Instance, true) });
        var sso = new USWSSO(context, request.RequestServices.GetRequiredService<IHttpClientFactory>());

        var authorize = (string)sso.SendRequest(request).Data!;
        // With redirects off, the stub's redirect back to the website is captured as a Location
        // header rather than followed to a localhost page that doesn't exist.
        using var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        var back = browser.GetAsync(authorize).Result.Headers.Location!;
        Assert.StartsWith("http://localhost/jupyter/auth/usw/return?", back.ToString());
        var query = QueryHelpers.ParseQuery(back.Query);

        // A valid code with the wrong state must give 400, and IsLogin staying false proves
        // nothing was written to the session first.
        Assert.Equal(HttpStatusCode.BadRequest, sso.Verify(request, context, query["code"]!, "other").StatusCode);
        Assert.False(xSession.IsLogin(request));
        Assert.True(sso.Verify(request, context, query["code"]!, query["state"]!).IsSucced);
        Assert.Equal(("0012345678", "Ali Rezaei"), (xSession.LoggedInUser(request)!.NationalId, xSession.LoggedInUser(request)!.FullName));
    }
}
