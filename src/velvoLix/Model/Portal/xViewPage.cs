/*
 * Portal page entities. xMasterPage is a per-website template of HTML, CSS and JavaScript.
 * xViewPage is a page rendered through a master page, with SEO fields, per-group permissions and
 * values of the request being served. xViewModel and xViewList store per-form, per-website HTML
 * for a single record and for a list.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Module.Data;
using velvoLix.Model.Module.Form;

namespace velvoLix.Model.Portal
{
    /// <summary>
    /// Template that many view pages render through; the inverse collection is keyed by
    /// xViewPage.xViewTemplateId.
    /// </summary>
    [Table("tbl_prtl_xMasterPage")]
    public class xMasterPage : xModel
    {
        [ForeignKey("xWebsite")]
        [Display(Name = "وب‌سایت")]
        public Guid xWebsiteId { get; set; }

        /// <summary>
        /// MaxLength(500) caps both validation and the column size; HtmlScript, CssScript and
        /// JavaScript have no cap.
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [MaxLength(500)]
        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        [Display(Name = "Html script")]
        public string HtmlScript { get; set; } = string.Empty;

        [Display(Name = "CSS script")]
        public string CssScript { get; set; } = string.Empty;

        [Display(Name = "Java script")]
        public string JavaScript { get; set; } = string.Empty;

        [InverseProperty("xMasterPages")]
        public virtual xWebsite xWebsite { get; set; }

        /// <summary>
        /// ForeignKey names the key on the dependent xViewPage, which is xViewTemplateId and not
        /// xMasterPageId.
        /// </summary>
        [ForeignKey("xViewTemplateId")]
        public virtual IEnumerable<xViewPage> xViewPages { get; set; }
    }

    [Table("tbl_prtl_xViewPage")]
    public class xViewPage : xPageModel
    {
        /// <summary>
        /// Required: every view page renders inside one master page.
        /// </summary>
        [ForeignKey("xViewTemplate")]
        [Display(Name = "قالب")]
        public Guid xViewTemplateId { get; set; }

        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [MaxLength(500)]
        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// From is a non-null string and defaults to empty.
        /// </summary>
        [Display(Name = "آدرس")]
        public string From { get; set; } = string.Empty;

        [Display(Name = "Html script")]
        public string HtmlScript { get; set; } = string.Empty;

        [Display(Name = "CSS script")]
        public string CssScript { get; set; } = string.Empty;

        [Display(Name = "Java script")]
        public string JavaScript { get; set; } = string.Empty;

        /// <summary>
        /// CssImports and JavaScriptImports are optional text kept apart from the inline scripts.
        /// </summary>
        public string? CssImports { get; set; }
        public string? JavaScriptImports { get; set; }

        /// <summary>
        /// ParserCode is stored as optional text on the page row.
        /// </summary>
        [Display(Name = "پارسر")]
        public string? ParserCode { get; set; }

        [Display(Name = "عنوان سئو")]
        public string? SEOTitle { get; set; }

        [Display(Name = "کلمات کلیدی سئو")]
        public string? SEOKeywords { get; set; }

        [Display(Name = "توضیحات سئو")]
        public string? SEODesc { get; set; }

        [Display(Name = "فعال / غیرفعال")]
        public bool IsEnable { get; set; }

        /// <summary>
        /// Values of the request being served, filled by the caller before the page is rendered.
        /// </summary>
        [NotMapped]
        public Dictionary<string, string> QueryStrings { get; set; } = new();

        /// <summary>
        /// RouteParams, like QueryStrings, is not stored and starts empty on each instance, so
        /// readers never see null on a new object.
        /// </summary>
        [NotMapped]
        public Dictionary<string, string> RouteParams { get; set; } = new();

        /// <summary>
        /// Named xViewTemplate but typed xMasterPage, paired with xMasterPage.xViewPages.
        /// </summary>
        [InverseProperty("xViewPages")]
        public virtual xMasterPage xViewTemplate { get; set; }

        /// <summary>
        /// Named xModel but typed xReport; it pairs with the xViewPages collection on xReport.
        /// </summary>
        [InverseProperty("xViewPages")]
        public virtual xReport? xModel { get; set; }

        [ForeignKey("xViewPageId")]
        public virtual IEnumerable<xViewPagePermission> xViewPagePermissions { get; set; }
    }

    /// <summary>
    /// Grants a group access to one view page; IsEnable turns the grant off without removing the
    /// row.
    /// </summary>
    [Table("tbl_prtl_xViewPagePermission")]
    public class xViewPagePermission : xModel
    {
        [ForeignKey("xViewPage")]
        public Guid xViewPageId { get; set; }

        [ForeignKey("xGroup")]
        [Display(Name = "گروه")]
        public Guid xGroupId { get; set; }

        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        [InverseProperty("xViewPagePermissions")]
        public virtual xViewPage xViewPage { get; set; }

        [InverseProperty("xViewPagePermissions")]
        public virtual xGroup xGroup { get; set; }
    }

    /// <summary>
    /// Stores HTML for one form on one website; both keys are required.
    /// </summary>
    [Table("tbl_prtl_xViewModel")]
    public class xViewModel : xModel
    {
        [ForeignKey("xForm")]
        public Guid xFormId { get; set; }

        [ForeignKey("xWebsite")]
        public Guid xWebsiteId { get; set; }

        /// <summary>
        /// Title and Description have no Required or MaxLength here, unlike xViewList, so their
        /// columns are unbounded.
        /// </summary>
        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        [Display(Name = "توضیحات")]
        public string Description { get; set; } = string.Empty;

        public string Html { get; set; } = string.Empty;

        [InverseProperty("xViewModels")]
        public virtual xForm xForm { get; set; }

        [InverseProperty("xViewModels")]
        public virtual xWebsite xWebsite { get; set; }
    }

    /// <summary>
    /// Same shape as xViewModel but mapped to its own table, with 500-character caps on Title and
    /// Description.
    /// </summary>
    [Table("tbl_prtl_xViewList")]
    public class xViewList : xModel
    {
        [ForeignKey("xForm")]
        public Guid xFormId { get; set; }

        [ForeignKey("xWebsite")]
        public Guid xWebsiteId { get; set; }

        [MaxLength(500)]
        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        [MaxLength(500)]
        [Display(Name = "توضیحات")]
        public string Description { get; set; } = string.Empty;

        public string Html { get; set; } = string.Empty;

        [InverseProperty("xViewLists")]
        public virtual xForm xForm { get; set; }

        [InverseProperty("xViewLists")]
        public virtual xWebsite xWebsite { get; set; }
    }
}
