/*
 * Defines the report metadata entities. A report belongs to one module and one form, and it owns
 * its columns, actions and per-group permissions, each stored in its own table. Every one of these
 * child types has an xReportId foreign key and is paired with the report's matching collection
 * through InverseProperty. Pages, HTML print formats and view pages link to the report through an
 * xModelId column instead. The script, condition and ordering fields are plain text, and nothing
 * here constrains their format.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace velvoLix.Model.Module.Data
{
    [Table("tbl_mdl_xReport")]
    public class xReport : velvoLix.Model.Basic.xModel
    {
        /// <summary>
        /// xModuleId and xFormId are non-nullable, so a report must always belong to a module and a
        /// form.
        /// </summary>
        [ForeignKey("xModule")]
        [Display(Name = "ماژول")]
        public Guid xModuleId { get; set; }
        [Display(Name = "عنوان")]
        public string? Title { get; set; }
        /// <summary>
        /// When validation fails, the {0} placeholder in the message is replaced with the Display
        /// name.
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "فرم مربوطه")]
        [ForeignKey("xForm")]
        public Guid xFormId { get; set; }
        [Display(Name = "گزارش پیش‌فرض فرم (دسترسی‌های فرم از این گزارش گرفته می‌شود)")]
        public bool IsDefault { get; set; }
        [Display(Name = "دسته‌بندی")]
        public string? Category { get; set; } = String.Empty;
        /// <summary>
        /// The label shown is "View Name" while the property is SqlScript, so the UI text and the
        /// code name differ for the same value.
        /// </summary>
        [Display(Name = "View Name")]
        public string? SqlScript { get; set; } = String.Empty;
        [Display(Name = "Conditions")]
        public string? Conditions { get; set; } = String.Empty;
        [Display(Name = "Condition Values")]
        public string? ConditionValues { get; set; } = String.Empty;
        [Display(Name = "DropDown Conditions")]
        public string? DropDownConditions { get; set; } = String.Empty;
        [Display(Name = "DropDown Conditions Value")]
        public string? DropDownConditionValue { get; set; } = String.Empty;
        [Display(Name = "Orders")]
        public string? Orders { get; set; } = String.Empty;
        /// <summary>
        /// A new report starts enabled and shown in the site map unless these flags are turned off.
        /// </summary>
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; } = true;
        [Display(Name = "آیا در سایت مپ نمایش داده شود؟")]
        public bool ShowInSiteMap { get; set; } = true;
        [Display(Name = "آیکن نمایشی")]
        public string? Icon { get; set; } = String.Empty;

        #region Relations
        [InverseProperty("xReports")]
        public virtual velvoLix.Model.Module.Basic.xModule xModule { get; set; }
        [InverseProperty("xReports")]
        public virtual velvoLix.Model.Module.Form.xForm xForm { get; set; }
        /// <summary>
        /// These three collections use xModelId rather than xReportId, so the dependent types link
        /// to a report through a column with that name.
        /// </summary>
        [ForeignKey("xModelId")]
        public virtual IEnumerable<velvoLix.Model.Module.Basic.xPage> xPages { get; set; }
        [ForeignKey("xModelId")]
        public virtual IEnumerable<velvoLix.Model.Common.xPrintFormat_html> xPrintFormat_htmls { get; set; }
        [ForeignKey("xModelId")]
        public virtual IEnumerable<velvoLix.Model.Portal.xViewPage> xViewPages { get; set; }
        [ForeignKey("xReportId")]
        public virtual IEnumerable<velvoLix.Model.Module.Data.xReportPermission> xReportPermissions { get; set; }
        /// <summary>
        /// The capital X in this collection name must match the InverseProperty string in
        /// xReportAction exactly; renaming one without the other breaks the pairing.
        /// </summary>
        [ForeignKey("xReportId")]
        public virtual IEnumerable<velvoLix.Model.Module.Data.xReportAction> XReportActions { get; set; }
        [ForeignKey("xReportId")]
        public virtual IEnumerable<velvoLix.Model.Module.Data.xReportColumn> xReportColumns { get; set; }
        #endregion
    }

    [Table("tbl_mdl_xReportAction")]
    public class xReportAction : velvoLix.Model.Basic.xModel
    {
        /// <summary>
        /// The key is nullable, so an action can exist without a report and the relationship is
        /// optional.
        /// </summary>
        [ForeignKey("xReport")]
        [Display(Name = "گزارش")]
        public Guid? xReportId { get; set; }
        [Display(Name = "نوع")]
        public xReportActionType Type { get; set; }
        [Display(Name = "ترتیب")]
        public int? Order { get; set; }
        /// <summary>
        /// Unlike xReport.IsEnable, this flag defaults to false, so a new action starts disabled.
        /// </summary>
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        [Required]
        [Display(Name = "Name")]
        public string Title { get; set; } = String.Empty;
        [Display(Name = "ایکن")]
        public string? Icon { get; set; } = "";
        [Display(Name = "لینک")]
        public string? ActionLink { get; set; } = String.Empty;

        #region Relations
        [InverseProperty("XReportActions")]
        public virtual xReport? xReport { get; set; }
        #endregion
    }

    [Table("tbl_mdl_xReportColumn")]
    public class xReportColumn : velvoLix.Model.Basic.xModel
    {
        /// <summary>
        /// The non-nullable key makes a column's link to its report required, even though the
        /// navigation property below is declared nullable.
        /// </summary>
        [ForeignKey("xReport")]
        [Display(Name = "گزارش")]
        public Guid xReportId { get; set; }
        [Required]
        [Display(Name = "عنوان کاربر")]
        public string Title { get; set; } = String.Empty;
        [Required]
        [Display(Name = "عنوان نمایشی")]
        public string DisplayTitle { get; set; } = String.Empty;

        [Required]
        [Display(Name = "نوع")]
        public xReportColumnType Type { get; set; }

        [Required]
        [Display(Name = "Name")]
        public string Name { get; set; } = String.Empty;

        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "سطح محرمانگی")]
        public velvoLix.Basic.Model.xConfidentialityLevel ConfidentialityLevel { get; set; }

        [Display(Name = "رنگ نوشته")]
        public string? ForeColor { get; set; }
        [Display(Name = "رنگ پس زمینه")]
        public string? BackColor { get; set; }
        /// <summary>
        /// A new column starts sortable, filterable, searchable and shown in the grid, and IsSystem
        /// also defaults to true, while IsEnable defaults to false.
        /// </summary>
        [Display(Name = "قابل مرتب سازی")]
        public bool IsSortable { get; set; } = true;
        [Display(Name = "قابل فیلتر")]
        public bool IsFilterable { get; set; } = true;
        [Display(Name = "قابل سرچ")]
        public bool IsSearchable { get; set; } = true;
        [Display(Name = "نمایش در جدول")]
        public bool IsShowInGrid { get; set; } = true;
        [Display(Name = "پیکربندی")]
        public string? Configuration { get; set; }
        /// <summary>
        /// Required on a nullable int makes validation reject a column with no order, even though
        /// the property type allows null.
        /// </summary>
        [Required]
        [Display(Name = "ترتیب")]
        public int? Order { get; set; }
        [Required]
        [Display(Name = "فعال / غیرفعال")]
        public bool IsEnable { get; set; }
        [Display(Name = "سیستمی")]
        public bool IsSystem { get; set; } = true;

        #region Relations
        [InverseProperty("xReportColumns")]
        public virtual xReport? xReport { get; set; }
        #endregion
    }

    /// <summary>
    /// Links one report to one group and holds the per-group flags and condition text; both keys
    /// are non-nullable, so both links are required.
    /// </summary>
    [Table("tbl_mdl_xReportPermission")]
    public class xReportPermission : velvoLix.Model.Basic.xModel
    {
        [ForeignKey("xReport")]
        [Display(Name = "گزارش")]
        public Guid xReportId { get; set; }
        [ForeignKey("xGroup")]
        [Display(Name = "گروه")]
        public Guid xGroupId { get; set; }
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }
        /// <summary>
        /// The API, export and parser flags default to false while IsAllowViewPage defaults to
        /// true, so a new row starts with only the view-page flag set.
        /// </summary>
        [Display(Name = "دسترسی API")]
        public bool IsAllowUseAPI { get; set; }
        [Display(Name = "دسترسی استخراج")]
        public bool IsAllowExport { get; set; }
        [Display(Name = "دسترسی پارسر")]
        public bool IsAllowUseParser { get; set; }
        [Display(Name = "شروط")]
        public string? Conditions { get; set; } = String.Empty;
        [Display(Name = "مقادیر شروط")]
        public string? ConditionValues { get; set; } = String.Empty;
        [Display(Name = "عملیات")]
        public string? ActionLink { get; set; } = String.Empty;
        [Display(Name = "دسترسی مشاهده صفحه")]
        public bool IsAllowViewPage { get; set; } = true;

        #region Relations
        [InverseProperty("xReportPermissions")]
        public virtual velvoLix.Model.Module.Data.xReport xReport { get; set; }
        /// <summary>
        /// This pairs with a collection named xReportPermissions on xGroup, so that collection must
        /// keep exactly that name.
        /// </summary>
        [InverseProperty("xReportPermissions")]
        public virtual velvoLix.Model.Infrastructure.Group.xGroup xGroup { get; set; }
        #endregion
    }

}
