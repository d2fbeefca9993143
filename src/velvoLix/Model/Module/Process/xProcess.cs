/*
 * Process entities. xProcess belongs to an xModule and may open on a custom xPage. Each process
 * has many xProcessVersion rows, and each version carries its definition text, an optional form,
 * its notations and its flows. xProcessPermission grants or limits a process per group, and can
 * carry a message.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Module.Form;

namespace velvoLix.Model.Module.Process
{
    [Table("tbl_mdl_xProcess")]
    public class xProcess : xModel
    {
        /// <summary>
        /// Required key; every process belongs to one module.
        /// </summary>
        [ForeignKey("xModule")]
        [Display(Name = "ماژول")]
        public Guid xModuleId { get; set; }

        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        /// <summary>
        /// OpeningPageMode selects how the start page is shown, and xPageId names the custom page;
        /// it is nullable because other modes need no page.
        /// </summary>
        [Display(Name = "نحوه نمایش صفحه شروع")]
        public xProcessOpeningPageMode OpeningPageMode { get; set; }

        [ForeignKey("xPage")]
        [Display(Name = "صفحه سفارشی")]
        public Guid? xPageId { get; set; }

        [InverseProperty("xProcesses")]
        public virtual xModule xModule { get; set; }

        [InverseProperty("xProcesses")]
        public virtual xPage? xPage { get; set; }

        [ForeignKey("xProcessId")]
        public virtual IEnumerable<xProcessVersion> xProcessVersions { get; set; }

        [ForeignKey("xProcessId")]
        public virtual IEnumerable<xProcessPermission> xProcessPermissions { get; set; }
    }

    /// <summary>
    /// A process keeps every version as its own row, so flows and notations bind to the exact
    /// version they ran against.
    /// </summary>
    [Table("tbl_mdl_xProcessVersion")]
    public class xProcessVersion : xModel
    {
        [ForeignKey("xProcess")]
        public Guid xProcessId { get; set; }

        /// <summary>
        /// Nullable: a version may have no form attached.
        /// </summary>
        [ForeignKey("xForm")]
        [Display(Name = "فرم")]
        public Guid? xFormId { get; set; }

        /// <summary>
        /// Version is a free string, not a number, so ordering versions needs parsing by the
        /// caller.
        /// </summary>
        [Display(Name = "نسخه")]
        public string? Version { get; set; }

        /// <summary>
        /// Publish state of this version; the notation rows are built from ProcessDefinition when
        /// it is published.
        /// </summary>
        [Display(Name = "وضعیت انتشار")]
        public PublishType Type { get; set; }

        /// <summary>
        /// The BPMN XML of the process; publishing splits it into xNotation rows.
        /// </summary>
        public string? ProcessDefinition { get; set; }

        /// <summary>
        /// ViewDefinition is stored apart from ProcessDefinition and is optional.
        /// </summary>
        public string? ViewDefinition { get; set; }

        /// <summary>
        /// Not stored: it only decides which part of Version grows when the version is saved.
        /// </summary>
        [NotMapped]
        [Display(Name = "میزان تغییرات")]
        public ChangesLevel ChangesLevel { get; set; }

        [InverseProperty("xProcessVersions")]
        public virtual xProcess xProcess { get; set; }

        [InverseProperty("xProcessVersions")]
        public virtual xForm? xForm { get; set; }

        /// <summary>
        /// Flows hold xProcessVersionId, so running flows stay on the version they started with.
        /// </summary>
        [ForeignKey("xProcessVersionId")]
        public virtual IEnumerable<xFlow> xFlows { get; set; }

        [ForeignKey("xProcessVersionId")]
        public virtual IEnumerable<xNotation> xNotations { get; set; }
    }

    /// <summary>
    /// One row per process and group pair, with its own enable flag.
    /// </summary>
    [Table("tbl_mdl_xProcessPermission")]
    public class xProcessPermission : xModel
    {
        [ForeignKey("xProcess")]
        public Guid xProcessId { get; set; }

        [ForeignKey("xGroup")]
        [Display(Name = "گروه")]
        public Guid xGroupId { get; set; }

        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        /// <summary>
        /// PermissionType is the kind of access granted, and Message is optional text stored with
        /// the grant.
        /// </summary>
        [Display(Name = "نوع دسترسی")]
        public xProcessPermissionType PermissionType { get; set; }

        [Display(Name = "پیام")]
        public string? Message { get; set; }

        [InverseProperty("xProcessPermissions")]
        public virtual xProcess xProcess { get; set; }

        [InverseProperty("xProcessPermissions")]
        public virtual xGroup xGroup { get; set; }
    }
}
