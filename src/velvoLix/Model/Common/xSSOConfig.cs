/*
 * Single sign-on configuration, optionally linked to a website, with a return URL, an allowed IP
 * and domain, an app type, a date window, an optional time-of-day window and an enabled flag.
 * Logins refer to it through xSSOConfigId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Security;
using velvoLix.Model.Portal;

namespace velvoLix.Model.Common
{
    [Display(Name = "SSO")]
    [Table("tbl_cmn_xSSOConfig")]
    public class xSSOConfig : xModel
    {
        #region Properties
        [ForeignKey(nameof(xWebsite))]
        [Display(Name = "وب‌سایت")]
        public Guid? xWebsiteId { get; set; }

        [Display(Name = "لینک بازگشت")]
        public string? ReturnUrl { get; set; }

        [Display(Name = "IP مجاز")]
        public string? IP { get; set; }

        [Display(Name = "دامنه مجاز")]
        public string? Domain { get; set; }

        [Display(Name = "نوع سامانه")]
        public AppType AppType { get; set; }

        /// <summary>
        /// The time-of-day bounds are nullable TimeSpans, while the date bounds below are required
        /// DateTimes that hold DateTime.MinValue unless set.
        /// </summary>
        [Display(Name = "از ساعت")]
        public TimeSpan? FromTime { get; set; }

        [Display(Name = "تا ساعت")]
        public TimeSpan? ToTime { get; set; }

        [Display(Name = "از تاریخ")]
        public DateTime FromDate { get; set; }

        [Display(Name = "تا تاریخ")]
        public DateTime ToDate { get; set; }

        [Display(Name = "فعال است؟")]
        public bool IsEnable { get; set; }
        #endregion

        #region Relations
        [InverseProperty(nameof(xWebsite.xSSOConfigs))]
        public virtual xWebsite? xWebsite { get; set; }

        [ForeignKey("xSSOConfigId")]
        public virtual List<xLogin>? xLogins { get; set; }
        #endregion
    }
}
