/*
 * Entity for tbl_prtl_xWebsiteAuth that ties a sign-in method to one website, with type, subtype,
 * registration and default flags, and optional SSO settings.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Portal
{
    /// <summary>
    /// One way of signing in to a website (password, one-time code or single sign-on).
    /// </summary>
    [Table("tbl_prtl_xWebsiteAuth")]
    public class xWebsiteAuth : xModel
    {
        [ForeignKey("xWebsite")]
        [Display(Name = "وب‌سایت")]
        public Guid xWebsiteId { get; set; }

        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// xAuthType picks the main method and xAuthSubType refines it.
        /// </summary>
        [Display(Name = "نوع ورود")]
        public xAuthType xAuthType { get; set; }

        [Display(Name = "زیرنوع ورود")]
        public xAuthSubType xAuthSubType { get; set; }

        [Display(Name = "اجازه ثبت نام")]
        public bool AllowRegister { get; set; }

        /// <summary>
        /// IsDefault is a plain flag, and nothing here limits how many rows per website can set it.
        /// </summary>
        [Display(Name = "پیش‌فرض")]
        public bool IsDefault { get; set; }

        /// <summary>
        /// Starts true, so a newly created method is enabled unless set otherwise.
        /// </summary>
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; } = true;

        /// <summary>
        /// The SSO client id, domain and client secret are optional strings stored with the row.
        /// </summary>
        public string? SSOclient_id { get; set; }
        public string? SSODomain { get; set; }
        public string? SSOclient_secret { get; set; }

        [InverseProperty("xWebsiteAuths")]
        public virtual xWebsite xWebsite { get; set; }
    }
}
