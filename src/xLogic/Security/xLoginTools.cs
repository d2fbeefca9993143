using System.Net;
using Microsoft.AspNetCore.Http;
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Security;
using velvoLix.Service.Infrastructure.Org;
using velvoLix.Service.Security;
using xBasic.Common;
using xLogic.Session;

namespace xLogic.Security;

/// <summary>
/// Signs users in: records the xLogin and makes it the request's current login (see xSession).
/// </summary>
public static class xLoginTools
{
    /// <summary>
    /// How long a login stays live.
    /// </summary>
    public static readonly TimeSpan LoginLifetime = TimeSpan.FromDays(1);

    /// <summary>
    /// Signs in the person whose national id the USW profile carries. An unknown person is
    /// registered from the profile when the website's USW setting allows it, and refused
    /// otherwise; a disabled person is refused.
    /// </summary>
    public static xResult LoginUSW(HttpContext httpContext, xContext context, ProfileRequest profile, bool allowRegister)
    {
        if (profile == null || string.IsNullOrEmpty(profile.NationalId))
            return new xResult(false, HttpStatusCode.BadRequest, "اطلاعات کاربر از سامانه وزارت علوم دریافت نشد.");

        var people = new xPeopleService(context).FirstOrDefault(a => a.NationalId == profile.NationalId);
        if (people == null)
        {
            if (!allowRegister)
                return new xResult(false, HttpStatusCode.Forbidden, "کاربری با این کد ملی در سامانه ثبت نشده است.");
            people = new xPeople
            {
                Username = profile.Username,
                NationalId = profile.NationalId,
                FirstName = profile.FirstName,
                LastName = profile.LastName,
                Mobile = profile.Mobile,
                Email = profile.Email
            };
            var registered = new xPeopleService(context).Insert(people);
            if (!registered.IsSucced)
                return registered;
        }
        if (!people.IsEnable)
            return new xResult(false, HttpStatusCode.Forbidden, "حساب کاربری شما غیرفعال است.");

        var now = DateTime.UtcNow;
        var login = new xLogin
        {
            xWebsiteId = xApp.currentxWebsite.Id,
            xPeopleId = people.Id,
            loginType = LoginType.USW,
            IP = Values.GetUserIP(httpContext),
            UserAgent = httpContext.Request.Headers.UserAgent.ToString(),
            LoginCode = Guid.NewGuid().ToString("N"),
            LastViewOn = now,
            ExpireDate = now.Add(LoginLifetime),
            UseCookie = true,
            IsSuccess = true
        };
        var result = new xLoginService(context).Insert(login);
        if (!result.IsSucced)
            return result;
        login.xPeople = people;
        xSession.SetLogin(httpContext, login);
        return new xResult(true, HttpStatusCode.OK, "ورود با موفقیت انجام شد.", login);
    }
}
