/*
 * Sign-in session entity for tbl_scrty_xLogin, tied to a website and optionally to a person, a
 * parent login and an SSO config, with client details, expiry, cookie use and outcome.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Common;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Portal;

namespace velvoLix.Model.Security
{
    /// <summary>
    /// One sign-in session. It stays live until ExpireDate; LogoutType tells why it ended.
    /// </summary>
    [Table("tbl_scrty_xLogin")]
    public class xLogin : xModel
    {
        [ForeignKey("xWebsite")]
        public Guid xWebsiteId { get; set; }

        [ForeignKey("xPeople")]
        public Guid? xPeopleId { get; set; }

        /// <summary>
        /// Self-reference: a login may have a parent, and xChildes lists the logins that name it.
        /// </summary>
        [ForeignKey("xParent")]
        public Guid? xParentId { get; set; }

        /// <summary>
        /// A plain Guid column; no navigation or ForeignKey is declared for it in this class.
        /// </summary>
        public Guid? xSSOConfigId { get; set; }

        public LoginType loginType { get; set; }

        /// <summary>
        /// These client and key strings are non-null and default to empty.
        /// </summary>
        public string APIKey { get; set; } = string.Empty;
        public string APIName { get; set; } = string.Empty;
        public string Broswer { get; set; } = string.Empty;
        public string IP { get; set; } = string.Empty;
        public string OS { get; set; } = string.Empty;
        public string UserAgent { get; set; } = string.Empty;
        public string LoginCode { get; set; } = string.Empty;

        public DateTime ExpireDate { get; set; }
        /// <summary>
        /// LastViewOn is stored beside ExpireDate as its own timestamp.
        /// </summary>
        public DateTime LastViewOn { get; set; }
        public bool UseCookie { get; set; }
        /// <summary>
        /// Starts true, so a failed attempt must set it to false explicitly.
        /// </summary>
        public bool IsSuccess { get; set; } = true;
        public xLogoutType LogoutType { get; set; }

        [InverseProperty("xChildes")]
        public virtual xLogin? xParent { get; set; }

        [ForeignKey("xParentId")]
        public virtual IEnumerable<xLogin> xChildes { get; set; }

        [InverseProperty("xLogins")]
        public virtual xPeople? xPeople { get; set; }

        [InverseProperty("xLogins")]
        public virtual xWebsite xWebsite { get; set; }

        /// <summary>
        /// Log entries point back here through xLog.xLoginId.
        /// </summary>
        [ForeignKey("xLoginId")]
        public virtual IEnumerable<xLog> xLogs { get; set; }
    }
}
