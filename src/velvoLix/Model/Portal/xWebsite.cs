/*
 * Website entity for tbl_prtl_xWebsite. It holds identity and contact text, SEO text, flags for
 * HTTPS, global page and dynamic home page, the login type, layout text and icon images. Its
 * relations reach the home page, SSO configs, logins, menus, master pages, view models, view lists
 * and sign-in methods, each keyed by xWebsiteId on the other side.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Portal
{
    /// <summary>
    /// The class-level Display name labels the entity as a whole, apart from its properties.
    /// </summary>
    [Display(Name = "وب‌سایت")]
    [Table("tbl_prtl_xWebsite")]
    public class xWebsite : xModel
    {
        #region Properties

        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        [Display(Name = "Name")]
        public string? Name { get; set; }

        /// <summary>
        /// Title and Domain are the only required text fields; the other contact and SEO fields are
        /// optional.
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "دامنه")]
        public string Domain { get; set; } = string.Empty;

        [Display(Name = "آدرس")]
        public string? Url { get; set; }

        [Display(Name = "IP")]
        public string? IP { get; set; }

        [Display(Name = "توضیحات")]
        public string? Description { get; set; }

        [Display(Name = "کپی رایت")]
        public string? Copyright { get; set; }

        [Display(Name = "رایانامه")]
        public string? Email { get; set; }

        [Display(Name = "تلفن")]
        public string? Phone { get; set; }

        [Display(Name = "فکس")]
        public string? Fax { get; set; }

        [Display(Name = "نشانی")]
        public string? Address { get; set; }

        [Display(Name = "عنوان سئو")]
        public string? SeoTitle { get; set; }

        [Display(Name = "توضیحات سئو")]
        public string? SeoDescription { get; set; }

        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        [Display(Name = "اجبار به https")]
        public bool IsHttpsForce { get; set; }

        [Display(Name = "دسترسی به پنل")]
        public bool IsAllowJupyter { get; set; }

        /// <summary>
        /// HasGlobalPage and GlobalPageLink go together; the link is a non-null string and defaults
        /// to empty.
        /// </summary>
        [Display(Name = "صفحه سراسری")]
        public bool HasGlobalPage { get; set; }

        [Display(Name = "لینک صفحه سراسری")]
        public string GlobalPageLink { get; set; } = string.Empty;

        [Display(Name = "نوع ورود")]
        public xWebsiteLoginType xWebsiteLoginType { get; set; }

        /// <summary>
        /// A nullable bool, so the setting can be true, false or unset.
        /// </summary>
        [Display(Name = "کد ملی اجباری است؟")]
        public bool? IsNationalIdRequired { get; set; }

        public string? LoginLayout { get; set; }
        public string? PanelLayout { get; set; }
        public string? PanelCSSCode { get; set; }
        public string? PanelCustomLink { get; set; }

        /// <summary>
        /// Two home-page settings coexist: DynamicHomePageId is a string with no foreign key, while
        /// xHomePageId is a Guid key to an xPage.
        /// </summary>
        [Display(Name = "صفحه نخست پویا")]
        public bool IsDynamicHomePage { get; set; }
        public string? DynamicHomePageId { get; set; }

        [ForeignKey("xHomePage")]
        [Display(Name = "صفحه نخست")]
        public Guid? xHomePageId { get; set; }

        /// <summary>
        /// These image arrays are non-nullable reference types, so EF Core maps them as required
        /// columns; only LoginBackground is optional.
        /// </summary>
        public byte[] Favicon { get; set; }
        public byte[] PWAIcon { get; set; }
        public byte[] LoginIcon { get; set; }
        public byte[] SmallMenuIcon { get; set; }
        public byte[] BigMenuIcon { get; set; }
        public byte[]? LoginBackground { get; set; }

        #endregion

        #region Relations

        /// <summary>
        /// Pairs with xPage.xWebsitesHomePage, so one page can be home to several websites.
        /// </summary>
        [InverseProperty("xWebsitesHomePage")]
        public virtual velvoLix.Model.Module.Basic.xPage? xHomePage { get; set; }

        /// <summary>
        /// Each collection below is keyed by xWebsiteId on the child, so deleting a website affects
        /// rows in all of these tables.
        /// </summary>
        [ForeignKey("xWebsiteId")]
        public virtual IEnumerable<velvoLix.Model.Common.xSSOConfig> xSSOConfigs { get; set; }

        [ForeignKey("xWebsiteId")]
        public virtual IEnumerable<velvoLix.Model.Module.Basic.xModuleInWebsite> xModuleInWebsites { get; set; }

        [ForeignKey("xWebsiteId")]
        public virtual IEnumerable<velvoLix.Model.Security.xLogin> xLogins { get; set; }

        /// <summary>
        /// A menu can point here through its own xWebsiteId or through a join row in
        /// xMenuInWebsites; the two lists are separate.
        /// </summary>
        [ForeignKey("xWebsiteId")]
        public virtual IEnumerable<velvoLix.Model.Module.Menu.xMenu> xMenus { get; set; }

        [ForeignKey("xWebsiteId")]
        public virtual IEnumerable<velvoLix.Model.Module.Menu.xMenuInWebsite> xMenuInWebsites { get; set; }

        [ForeignKey("xWebsiteId")]
        public virtual IEnumerable<xMasterPage> xMasterPages { get; set; }

        [ForeignKey("xWebsiteId")]
        public virtual IEnumerable<xViewModel> xViewModels { get; set; }

        [ForeignKey("xWebsiteId")]
        public virtual IEnumerable<xViewList> xViewLists { get; set; }

        [ForeignKey("xWebsiteId")]
        public virtual IEnumerable<xWebsiteAuth> xWebsiteAuths { get; set; }

        #endregion
    }
}
