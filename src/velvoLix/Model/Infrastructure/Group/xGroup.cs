/*
 * Defines a user group: a set of HA* access flags, login policy settings (two-factor, password
 * change period, concurrent sessions, login message) and a confidentiality level. xGroup is the
 * table-mapped entity and the hub of many permission relations, each keyed by xGroupId on the
 * other entity. xGroupEncryptedData is a plain class that carries the same scalar settings under
 * the same names, without Title, display attributes or navigation collections. Nothing in these
 * files copies values between the two classes.
 */
namespace velvoLix.Model.Infrastructure.Group
{
    /// <summary>
    /// Has no Schema.Table attribute. Name, IsEnable and the HA* flags have no initializer, so they
    /// start as an empty string and false.
    /// </summary>
    public class xGroupEncryptedData
    {
        public xGroupEncryptedData()
        {
        }
        public string Name { get; set; } = string.Empty;
        public velvoLix.Basic.Model.xConfidentialityLevel ConfidentialityLevel {  get; set; }
        public bool IsEnable { get; set; }
        public bool HAInfrastructure { get; set; }
        public bool HAViewSecurityMonitor { get; set; }
        public bool HAChangeSecurityConfig { get; set; }
        public bool HAWebsite { get; set; }
        public bool HAModule { get; set; }
        public bool HAEdit { get; set; }
        public bool HALoginTicket { get; set; }
        public bool HAInvoices { get; set; }
        public bool HAReportify { get; set; }
        public bool HAEditProfile { get; set; }
        public bool HAUseAPIKey { get; set; }
        public bool NeedTwoFactorAuth { get; set; } = false;
        public int ChangePasswordSycle { get; set; } = 0;
        public int ConcurrentSessions { get; set; } = 0;
        public bool SendSMSOnLogin { get; set; }
    }

    [Schema.Table("tbl_ifstr_xGroup")]
    public class xGroup : velvoLix.Model.Basic.xModel
    {
        public xGroup()
        {
        }

        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        [Display(Name = "Name")]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Starts false, unlike the FAQ and people entities, so a newly constructed group is
        /// disabled until it is turned on.
        /// </summary>
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; } = false;

        public velvoLix.Basic.Model.xConfidentialityLevel ConfidentialityLevel { get; set; }

        [Display(Name = "دسترسی زیرساخت")]
        public bool HAInfrastructure { get; set; } = false;

        [Display(Name = "دسترسی مشاهده لاگ‌های امنیتی")]
        public bool HAViewSecurityMonitor { get; set; } = false;

        [Display(Name = "دسترسی ویرایش پارامترهای امنیتی")]
        public bool HAChangeSecurityConfig { get; set; } = false;

        [Display(Name = "دسترسی وب‌سایت")]
        public bool HAWebsite { get; set; } = false;

        [Display(Name = "دسترسی خط تولید نرم افزار")]
        public bool HAModule { get; set; } = false;

        [Display(Name = "دسترسی به ویرایش گروه‌ها")]
        public bool HAEdit { get; set; } = false;

        [Display(Name = "دسترسی به ورود به یوزر دیگر")]
        public bool HALoginTicket { get; set; } = false;

        [Display(Name = "دسترسی به مدیریت مالی")]
        public bool HAInvoices { get; set; } = false;

        [Display(Name = "دسترسی به گزارش‌ساز")]
        public bool HAReportify { get; set; } = false;

        [Display(Name = "دسترسی به ویرایش پروفایل")]
        public bool HAEditProfile { get; set; } = false;

        [Display(Name = "دسترسی به ساخت و استفاده از API-key")]
        public bool HAUseAPIKey { get; set; } = false;


        [Display(Name = "نیاز به تایید دومرحله‌ای دارد")]
        public bool NeedTwoFactorAuth { get; set; } = false;


        /// <summary>
        /// Measured in days according to its label, and starts at 0.
        /// </summary>
        [Display(Name = "دوره تعویض رمز عبور (روز)")]
        public int ChangePasswordSycle { get; set; } = 0;


        /// <summary>
        /// Starts at 0 on a new group.
        /// </summary>
        [Display(Name = "تعداد نشست همزمان")]
        public int ConcurrentSessions { get; set; } = 0;


        [Display(Name = "در زمان لاگین پیام اطلاع رسانی ارسال شود")]
        public bool SendSMSOnLogin { get; set; } = false;

        /// <summary>
        /// Membership rows (xInGroup) that place members in this group.
        /// </summary>
        [Schema.ForeignKey("xGroupId")]
        public virtual IEnumerable<xInGroup> xInGroups { get; set; }

        [Schema.ForeignKey("xGroupId")]
        public virtual IEnumerable<velvoLix.Model.Module.Flow.xFlowStep> xFlowSteps { get; set; }

        [Schema.ForeignKey("xGroupId")]
        public virtual IEnumerable<Module.Data.xDashboardPermission> xDashboardPermissions { get; set; }

        [Schema.ForeignKey("xGroupId")]
        public virtual IEnumerable<Module.Data.xReportPermission> xReportPermissions { get; set; }

        [Schema.ForeignKey("xGroupId")]
        public virtual IEnumerable<Module.Basic.xPagePermission> xPagePermissions { get; set; }

        [Schema.ForeignKey("xGroupId")]
        public virtual IEnumerable<Module.Process.xProcessPermission> xProcessPermissions { get; set; }

        /// <summary>
        /// Holds the xMessagePermission rows whose FromxGroupId equals this group's key. Two
        /// relations to the same entity each need their own foreign key, or they would merge into
        /// one.
        /// </summary>
        [Schema.ForeignKey("FromxGroupId")]
        public virtual IEnumerable<Cartable.Message.xMessagePermission> ToxMessagePermissions { get; set; }

        /// <summary>
        /// The counterpart of the relation above: it holds the rows whose ToxGroupId equals this
        /// group's key.
        /// </summary>
        [Schema.ForeignKey("ToxGroupId")]
        public virtual IEnumerable<Cartable.Message.xMessagePermission> FromxMessagePermissions { get; set; }


        [Schema.ForeignKey("xGroupId")]
        public virtual IEnumerable<Portal.xViewPagePermission> xViewPagePermissions { get; set; }

        [Schema.ForeignKey("xGroupId")]
        public virtual IEnumerable<Module.Process.xNotationTabPermission> xNotationTabPermissions { get; set; }

        [Schema.ForeignKey("xGroupId")]
        public virtual IEnumerable<Faq.xFaqPermission> xFaqPermissions { get; set; }

        /// <summary>
        /// Folder grants for this group, matching the xGroup reference on xFtpPermissions.
        /// </summary>
        [Schema.ForeignKey("xGroupId")]
        public virtual IEnumerable<Ftp.xFtpPermissions> xFtpPermissions { get; set; }


    }
}
