using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Security;
using velvoLix.Service.Security;

namespace velvoLix.Service.Infrastructure.Org
{
    public static class xPeopleTool
    {
        /// <summary>
        /// After a change to a person's groups or posts, ends the person's live sign-ins with
        /// logout type Security, so the next request signs in again with the new access.
        /// </summary>
        public static async Task<xResult> SecurityChangeAccourdOnUserAsync(Guid peopleId, xContext context, bool IsSaveChange = true)
        {
            var now = DateTime.UtcNow;
            var loginService = new xLoginService(context);
            foreach (var login in await loginService.Where(a => a.xPeopleId == peopleId && a.ExpireDate > now).ToListAsync())
            {
                login.ExpireDate = now;
                login.LogoutType = xLogoutType.Security;
                var result = await loginService.UpdateAsync(login, IsSaveChange);
                if (!result.IsSucced)
                    return result;
            }
            return new xResult(xResultDefaults.Succed);
        }

        /// <summary>
        /// A password is accepted with at least 8 characters, among them a letter and a digit.
        /// </summary>
        public static xResult ValidatePassword(string password)
        {
            if (password == null || password.Length < 8 || !password.Any(char.IsLetter) || !password.Any(char.IsDigit))
                return new xResult(false, System.Net.HttpStatusCode.BadRequest, "کلمه عبور باید دست‌کم ۸ نویسه و شامل حرف و عدد باشد.");
            return new xResult(xResultDefaults.Succed);
        }
    }
}
