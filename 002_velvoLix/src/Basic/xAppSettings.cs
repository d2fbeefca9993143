namespace velvoLix.Basic
{
    /// <summary>
    /// Application settings read by the SMS panels and the upload checks. The start fills them
    /// from the configuration section of the same name.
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
        /// Comma-separated extensions, for example ".jpg,.png".
        /// </summary>
        public static string Upload_AllowedTypes { get; set; } = string.Empty;
        public static long Upload_MaxFileSizeMB { get; set; }
    }
}
