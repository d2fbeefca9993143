/*
 * Shared helpers for client IP text, runtime type names and a result-description constant.
 */
using Microsoft.AspNetCore.Http;

namespace xBasic.Common
{
    public class Values
    {
        /// <summary>
        /// A null context, connection or address interpolates to an empty string.
        /// </summary>
        public static string GetUserIP(HttpContext httpContext) => $"{httpContext?.Connection?.RemoteIpAddress}" ?? "";
    }

    public static class xExtensionMethods
    {
        public static string GetObjectName(this object obj)
        {
            return obj.GetType().Name;
        }
    }

    public class xResultDescriptions
    {
        public const string NotFound = "Not Found";
    }
}
