/*
 * Describes a form of a module as a row of tbl_mdl_xForm. It holds the form's naming, menu and
 * return settings, a rule JSON and custom script, and the fields, reports, entries, imports, views
 * and process versions that reference it through xFormId. TableName is built from Prefix and Name
 * on every read.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Module.Basic;

namespace velvoLix.Model.Module.Form
{
    [Table("tbl_mdl_xForm")]
    public class xForm : xModel
    {
        [Display(Name = "ماژول")]
        [ForeignKey("xModule")]
        public Guid xModuleId { get; set; }

        [Display(Name = "Icon")]
        public string Icon { get; set; } = string.Empty;

        [Display(Name = "Prefix")]
        public string Prefix { get; set; } = string.Empty;

        [Display(Name = "Name")]
        public string Name { get; set; } = string.Empty;

        [Display(Name = "دسته‌بندی")]
        public string Category { get; set; } = string.Empty;

        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        [Display(Name = "توضیحات")]
        public string Description { get; set; } = string.Empty;

        [Display(Name = "نوع فرم")]
        public xFormType FormType { get; set; }

        [Display(Name = "فرمول یکتایی")]
        public string UniqueFormula { get; set; } = string.Empty;

        [Display(Name = "بازگشت به")]
        public ReturnType ReturnLinkType { get; set; } = ReturnType.PreviousPage;

        /// <summary>
        /// ReturnLinkType starts as PreviousPage and ReturnLink starts as the literal token {back},
        /// and nothing in this class reads either value.
        /// </summary>
        [Display(Name = "آدرس صفحه بعد از ذخیره فرم")]
        public string ReturnLink { get; set; } = "{back}";

        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "نمایش در منو")]
        public bool IsShowInMenu { get; set; } = true;

        /// <summary>
        /// Computed on each read and never stored. For example, Prefix "hr" and Name "Leave" give
        /// "tbl_cf_hr_Leave", and an empty Prefix gives "tbl_cf__Leave", so changing either
        /// property changes the name returned.
        /// </summary>
        [NotMapped]
        [Display(Name = "Name")]
        public string TableName { get => "tbl_cf_" + Prefix + "_" + Name; }

        /// <summary>
        /// Defaults to a JSON rule group with condition AND, an empty rules array and valid true,
        /// so a new form starts with no rules.
        /// </summary>
        [Display(Name = "ارتباطات")]
        public string JSCode { get; set; } = "{\"condition\":\"AND\",\"rules\":[],\"valid\":true}";

        /// <summary>
        /// IsEnable, and IsCreate below, both start false for a new form.
        /// </summary>
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        [Display(Name = "ساخته شده")]
        public bool IsCreate { get; set; }

        [Display(Name = "جاوا اسکریپت")]
        public string CustomJSCode { get; set; }

        [Display(Name = "ماژول")]
        [InverseProperty("xForms")]
        public virtual xModule xModule { get; set; }

        [ForeignKey("xFormId")]
        public virtual IEnumerable<xField> xFields { get; set; }

        [ForeignKey("xFormId")]
        public virtual IEnumerable<Model.Module.Data.xReport> xReports { get; set; }

        [ForeignKey("xFormId")]
        public virtual IEnumerable<Model.Module.Flow.xFormEntry> xFormEntries { get; set; }

        [ForeignKey("xFormId")]
        public virtual IEnumerable<xImport> xImports { get; set; }

        [ForeignKey("xFormId")]
        public virtual IEnumerable<Model.Portal.xViewModel> xViewModels { get; set; }

        [ForeignKey("xFormId")]
        public virtual IEnumerable<Model.Portal.xViewList> xViewLists { get; set; }

        [ForeignKey("xFormId")]
        public virtual IEnumerable<Model.Module.Process.xProcessVersion> xProcessVersions { get; set; }
    }
}
