using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Module.Basic
{
    [Table("tbl_mdl_xModule")]
    public class xModule : velvoLix.Model.Basic.xModel
    {
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "عنوان")]
        public string Title { get; set; } = String.Empty;
        [Display(Name = "Name")]
        public string Name { get; set; } = String.Empty;
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "ایکن")]
        public string Icon { get; set; } = String.Empty;
        /// <summary>
        /// [Required] cannot reject a bool. The value is true unless it is set to false.
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "نمایش در منو")]
        public bool IsShowInMenu { get; set; } = true;

        #region Relations

        [ForeignKey("xModuleId")]
        public virtual IEnumerable<velvoLix.Model.Module.Process.xProcess> xProcesses { get; set; }
        [ForeignKey("xModuleId")]
        public virtual IEnumerable<velvoLix.Model.Module.Basic.xModuleVariable> xModuleVariables { get; set; }
        [ForeignKey("xModuleId")]
        public virtual IEnumerable<velvoLix.Model.Module.Data.xDashboard> xDashboards { get; set; }
        [ForeignKey("xModuleId")]
        public virtual IEnumerable<velvoLix.Model.Module.Basic.xVariable> xVariables { get; set; }
        [ForeignKey("xModuleId")]
        public virtual IEnumerable<velvoLix.Model.Module.Form.xList> xLists { get; set; }
        [ForeignKey("xModuleId")]
        public virtual IEnumerable<velvoLix.Model.Module.Data.xReport> xReports { get; set; }
        [ForeignKey("xModuleId")]
        public virtual IEnumerable<velvoLix.Model.Module.Basic.xPage> xPages { get; set; }
        [ForeignKey("xModuleId")]
        public virtual IEnumerable<velvoLix.Model.Module.Form.xForm> xForms { get; set; }
        [ForeignKey("xModuleId")]
        public virtual IEnumerable<velvoLix.Model.Module.Data.xModulePrintFormat> xModulePrintFormats { get; set; }
        [ForeignKey("xModuleId")]
        public virtual IEnumerable<velvoLix.Model.Common.xPrintFormat_html> xPrintFormat_htmls { get; set; }
        [ForeignKey("xModuleId")]
        public virtual IEnumerable<velvoLix.Model.Module.Basic.xModuleInWebsite> xModuleInWebsites { get; set; }

        /// <summary>
        /// This is computed from the join rows and not stored, so EF Core cannot translate it
        /// inside a query. It returns an empty list when the join rows were not loaded. When they
        /// were loaded without their xWebsite, each entry is null.
        /// </summary>
        [NotMapped]
        public IEnumerable<velvoLix.Model.Portal.xWebsite> xWebsites => xModuleInWebsites != null ? xModuleInWebsites.Select(website => website.xWebsite) : new List<velvoLix.Model.Portal.xWebsite>();
        #endregion
    }

    [Table("tbl_mdl_xModuleFile")]
    public class xModuleFile : velvoLix.Model.Basic.xFile
    {
        [ForeignKey("xField")]
        public Guid xFieldId { get; set; }

        #region Relations
        [InverseProperty("xModuleFiles")]
        public velvoLix.Model.Module.Form.xField xField { get; set; }
        #endregion
    }

    /// <summary>
    /// Join entity: each row links one module to one website.
    /// </summary>
    [Table("tbl_mdl_xModuleInWebsite")]
    public class xModuleInWebsite : velvoLix.Model.Basic.xModel
    {
        [ForeignKey("xWebsite")]
        public Guid xWebsiteId { get; set; }
        [ForeignKey("xModule")]
        public Guid xModuleId { get; set; }

        #region Relations
        [InverseProperty("xModuleInWebsites")]
        public virtual velvoLix.Model.Portal.xWebsite xWebsite { get; set; }
        [InverseProperty("xModuleInWebsites")]
        public virtual velvoLix.Model.Module.Basic.xModule xModule { get; set; }
        #endregion
    }

    [Table("tbl_mdl_xModuleVariable")]
    public class xModuleVariable : velvoLix.Model.Basic.xModel
    {
        [ForeignKey("xModule")]
        [Display(Name = "ماژول")]
        [Required(ErrorMessage = "لطفا {0} را وارد کنید")]
        public Guid xModuleId { get; set; }
        [Display(Name = "name ماژول")]
        [Required(ErrorMessage = "لطفا {0} را وارد کنید")]
        public string Prefix { get; set; } = String.Empty;
        [Required(ErrorMessage = "لطفا {0} را وارد کنید")]
        [Display(Name = "نوع متغیر")]
        public xModuleVariableType Type { get; set; }
        [Display(Name = "نام کلید")]
        [Required(ErrorMessage = "لطفا {0} را وارد کنید")]
        public string Key { get; set; } = String.Empty;
        [Display(Name = "مقدار کلید")]
        [Required(ErrorMessage = "لطفا {0} را وارد کنید")]
        public string Value { get; set; } = String.Empty;
        /// <summary>
        /// This is a non-nullable string with no initializer. With nullable reference types on, EF
        /// Core maps it as a required column, so saving a null Description fails.
        /// </summary>
        [Display(Name = "توضیحات کاربرد پارامتر")]
        public string Description { get; set; }
        /// <summary>
        /// This get-only property has no setter, so EF Core does not map it to a column. Example:
        /// Prefix "sales" and Key "limit" give "sales_limit". The separator can also occur inside
        /// Prefix or Key, so "a_b" with "c" and "a" with "b_c" both give "a_b_c".
        /// </summary>
        [Display(Name = "نام کلید")]
        public string Name => Prefix + "_" + Key;

        #region Relations
        [InverseProperty("xModuleVariables")]
        public virtual xModule xModule { get; set; }
        #endregion
    }

    [Table("tbl_mdl_xPage")]
    public class xPage : velvoLix.Model.Basic.xPageModel
    {
        [Display(Name = "آیا در سایت مپ نمایش داده شود؟")]
        public bool ShowInSiteMap { get; set; } = true;
        [Display(Name = "آیکن نمایشی")]
        public string? Icon { get; set; } = String.Empty;

        [ForeignKey("xModule")]
        [Display(Name = "ماژول")]
        public Guid xModuleId { get; set; }
        [Display(Name = "عنوان")]
        public string? Title { get; set; }
        [Display(Name = "دسته‌بندی")]
        public string? Category { get; set; }
        [Display(Name = "Url")]
        public string? Url { get; set; }
        [Display(Name = "فعال / غیرفعال")]
        public bool IsEnable { get; set; }
        [Display(Name = "CSS script")]
        public string? CssScript { get; set; }
        [Display(Name = "Html script")]
        public string? HtmlScript { get; set; }
        [Display(Name = "Java script")]
        public string? JavaScript { get; set; }
        public string? CssImports { get; set; }
        public string? JavaScriptImports { get; set; }

        #region Relations
        [InverseProperty("xPages")]
        public virtual xModule xModule { get; set; }
        /// <summary>
        /// Despite its name, this navigation is a report. It is the page side of xReport.xPages and
        /// is keyed by xModelId.
        /// </summary>
        [InverseProperty("xPages")]
        public virtual velvoLix.Model.Module.Data.xReport xModel { get; set; }
        [ForeignKey("xPageId")]
        public virtual IEnumerable<velvoLix.Model.Module.Process.xProcess> xProcesses { get; set; }
        [ForeignKey("xPageId")]
        public virtual IEnumerable<velvoLix.Model.Module.Basic.xPagePermission> xPagePermissions { get; set; }
        /// <summary>
        /// These are the websites whose home page is this page, linked through their xHomePageId.
        /// </summary>
        [ForeignKey("xHomePageId")]
        public virtual IEnumerable<velvoLix.Model.Portal.xWebsite> xWebsitesHomePage { get; set; }
        #endregion
    }

    [Table("tbl_mdl_xPagePermission")]
    public class xPagePermission : velvoLix.Model.Basic.xModel
    {
        [ForeignKey("xPage")]
        [Display(Name = "گزارش")]
        public Guid xPageId { get; set; }
        [ForeignKey("xGroup")]
        [Display(Name = "گروه")]
        public Guid xGroupId { get; set; }
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }
        #region Relations
        [InverseProperty("xPagePermissions")]
        public virtual velvoLix.Model.Module.Basic.xPage xPage { get; set; }
        [InverseProperty("xPagePermissions")]
        public virtual velvoLix.Model.Infrastructure.Group.xGroup xGroup { get; set; }
        #endregion
    }

    /// <summary>
    /// A variable can belong to a module, a person, a post, a unit or an organization. Each owner
    /// key is nullable, so every owner link is optional.
    /// </summary>
    [Table("tbl_cmn_xVariable")]
    public class xVariable : velvoLix.Model.Basic.xModel
    {
        [ForeignKey("xModule")]
        public Guid? xModuleId { get; set; }
        [ForeignKey("xPeople")]
        public Guid? xPeopleId { get; set; }
        [ForeignKey("xOrgPost")]
        public Guid? xOrgPostId { get; set; }
        [ForeignKey("xOrgUnit")]
        public Guid? xOrgUnitId { get; set; }
        [ForeignKey("xOrg")]
        public Guid? xOrgId { get; set; }
        /// <summary>
        /// This is non-nullable with no initializer, so it maps to a required column and must be
        /// set before saving.
        /// </summary>
        public string Key { get; set; }
        public string Value { get; set; } = String.Empty;
        public xVariableType Type { get; set; }
        #region Relations
        [InverseProperty("xVariables")]
        public virtual velvoLix.Model.Module.Basic.xModule xModule { get; set; }
        [InverseProperty("xVariables")]
        public virtual velvoLix.Model.Infrastructure.Org.xPeople xPeople { get; set; }
        [InverseProperty("xVariables")]
        public virtual velvoLix.Model.Infrastructure.Org.xOrgPost xOrgPost { get; set; }
        [InverseProperty("xVariables")]
        public virtual velvoLix.Model.Infrastructure.Org.xOrgUnit xOrgUnit { get; set; }
        [InverseProperty("xVariables")]
        public virtual velvoLix.Model.Infrastructure.Org.xOrg xOrg { get; set; }
        #endregion
    }

    [Table("tbl_mdl_xFlowStepFile")]
    public class xFlowStepFile : velvoLix.Model.Basic.xFile
    {
        [ForeignKey("xFlowStep")]
        public Guid xFlowStepId { get; set; }

        #region Relations
        [InverseProperty("xFlowStepFiles")]
        public velvoLix.Model.Module.Flow.xFlowStep xFlowStep { get; set; }
        #endregion
    }
}
