using velvoLix.Model.Portal;

namespace velvoLix.Basic
{
    /// <summary>
    /// State of the running application: the website being served and the program version.
    /// </summary>
    public static class xApp
    {
        public static xWebsite currentxWebsite { get; set; }

        public static string Version => typeof(xApp).Assembly.GetName().Version?.ToString() ?? string.Empty;
    }
}
