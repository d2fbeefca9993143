namespace velvoLix.Basic
{
    /// <summary>
    /// Application settings read by the SMS panels, the payment gateways, the single sign-on and
    /// the upload checks. The start fills them from the configuration section of the same name.
    /// </summary>
    public static class xAppSettings
    {
        public static string SMSPanel_ApiKey { get; set; } = string.Empty;
        public static string SMSPanel_LineNumber { get; set; } = string.Empty;
        public static string SMSPanel_UserName { get; set; } = string.Empty;
        public static string SMSPanel_Password { get; set; } = string.Empty;
        public static string SMSPanel_Template_Notification { get; set; } = string.Empty;
        public static string SMSPanel_Template_LoginCode { get; set; } = string.Empty;
        public static string SMSPanel_Template_Payment { get; set; } = string.Empty;

        /// <summary>
        /// The panel the queued messages go out through: a name of xSMSPanels.
        /// </summary>
        public static string SMSPanel_Type { get; set; } = nameof(xSMSPanels.none);

        /// <summary>
        /// Base addresses of the outside servers, without a trailing "/".
        /// </summary>
        public static string IPPanel_BaseAddress { get; set; } = "https://api2.ippanel.com";
        public static string NeginErtebat_BaseAddress { get; set; } = "https://sms.3300.ir";
        public static string Kavenegar_BaseAddress { get; set; } = "https://api.kavenegar.com";
        public static string ZarinPal_BaseAddress { get; set; } = "https://www.zarinpal.com";
        public static string Sep_BaseAddress { get; set; } = "https://sep.shaparak.ir";
        public static string USW_BaseAddress { get; set; } = "https://usw.msrt.ir";

        /// <summary>
        /// Comma-separated extensions, for example ".jpg,.png".
        /// </summary>
        public static string Upload_AllowedTypes { get; set; } = string.Empty;
        public static long Upload_MaxFileSizeMB { get; set; }

        /// <summary>
        /// The Chromium that prints HTML print formats to PDF; empty uses Playwright's own download.
        /// </summary>
        public static string Chromium_ExecutablePath { get; set; } = string.Empty;
    }
}
