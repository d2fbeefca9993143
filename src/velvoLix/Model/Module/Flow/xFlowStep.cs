/*
 * Records one step of a flow as a row of tbl_mdl_xFlowStep. A step holds the notation it sits on,
 * the optional cover or group it is tied to, read and bookmark flags, and paraph details. Steps
 * form a tree through xParentId and xChildren, and each step owns its files, invoices, data
 * snapshots and the variable values assigned at it. Several NotMapped strings hold display values
 * that are never stored on the step row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Cartable;
using velvoLix.Model.Finance;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Module.Process;

namespace velvoLix.Model.Module.Flow
{
    [Table("tbl_mdl_xFlowStep")]
    public class xFlowStep:xModel
    {
        [ForeignKey("xFlow")]
        public Guid xFlowId { get; set; }

        [ForeignKey("xParent")]
        public Guid? xParentId { get; set; }

        [ForeignKey("xNotation")]
        public Guid xNotationId { get; set; }

        /// <summary>
        /// Nullable, like xGroupId below, so a step row can be saved with neither set.
        /// </summary>
        [ForeignKey("xCover")]
        public Guid? xCoverId { get; set; }

        [ForeignKey("xGroup")]
        public Guid? xGroupId { get; set; }

        [Display(Name = "خوانده شده/نشده")]
        public bool IsRead { get; set; }

        public DateTime? EstimatedTime { get; set; }

        [Display(Name = "بوک‌مارک")]
        public bool IsBookmark { get; set; }

        public DateTime? ReadOn { get; set; }

        [Display(Name = "زمان پاراف")]
        public DateTime? ParaphOn { get; set; }

        [Display(Name = "عنوان پاراف")]
        public string ParaphTitle { get; set; } = string.Empty;

        [Display(Name = "آیکن پاراف")]
        public string ParaphIcon { get; set; } = string.Empty;

        [Display(Name = "آیکن پاراف")]
        public string ParaphColor { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to the UTC time the object is built, and rows read back keep their stored
        /// value.
        /// </summary>
        [Display(Name = "زمان ورود به کارتابل")]
        public DateTime GetOn { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// A new step starts as NotSeen.
        /// </summary>
        [Display(Name = "وضعیت")]
        public xFlowStepState State { get; set; } = xFlowStepState.NotSeen;

        /// <summary>
        /// These NotMapped values share names with xFlow columns but are not stored on step rows.
        /// They stay null, or empty for Details, unless something fills them before display.
        /// </summary>
        [Display(Name = "فرایند")]
        [NotMapped]
        public string? Title { get; set; }

        [Display(Name = "کد رهگیری")]
        [NotMapped]
        public string? TrackingCode { get; set; }

        [Display(Name = "عنوان اقدام")]
        [NotMapped]
        public string? TaskTitle { get; set; }

        [Display(Name = "درخواست دهنده"), NotMapped]
        public string? CoverId { get; set; }

        [Display(Name = "پاراف")]
        public string Paraph { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to Accept even before any paraph is given.
        /// </summary>
        [Display(Name = "نوع پاراف")]
        public ParaphType ParaphType { get; set; } = ParaphType.Accept;

        [Display(Name = "عنوان پاراف")]
        public string ParaphName { get; set; } = "";

        [Display(Name = "")]
        [NotMapped]
        public string? Bookmark { get; set; }

        [Display(Name = "افراد درحال اقدام")]
        [NotMapped]
        public string? PeopleSteps { get; set; }

        [Display(Name = "گام‌های درحال اقدام")]
        [NotMapped]
        public string? Steps { get; set; }

        [Display(Name = "موضوع")]
        [NotMapped]
        public string Details { get; set; } = string.Empty;

        [InverseProperty("xChildren")]
        public virtual xFlowStep xParent { get; set; }

        [InverseProperty("xFlowSteps")]
        public virtual xFlow xFlow { get; set; }

        [InverseProperty("xFlowSteps")]
        public virtual xNotation xNotation { get; set; }

        [InverseProperty("xFlowSteps")]
        public virtual xCover xCover { get; set; }

        [InverseProperty("xFlowSteps")]
        public virtual xGroup xGroup { get; set; }

        [ForeignKey("xFlowStepId")]
        public virtual IEnumerable<xFlowStepFile> xFlowStepFiles { get; set; }

        /// <summary>
        /// Children point back through xParentId, so a step whose xParentId is null is a root of
        /// the step tree.
        /// </summary>
        [ForeignKey("xParentId")]
        public virtual IEnumerable<xFlowStep> xChildren { get; set; }

        [ForeignKey("xFlowStepId")]
        public virtual IEnumerable<xFlowVariableHistory> xFlowVariableHistories { get; set; }

        [ForeignKey("xFlowStepId")]
        public virtual IEnumerable<xFlowStepDataHistory> xFlowStepDataHistories { get; set; }

        [ForeignKey("xFlowStepId")]
        public virtual IEnumerable<xInvoice> xInvoices { get; set; }

        /// <summary>
        /// Derives the variables from the histories recorded at this step rather than from a
        /// column. If xFlowVariableHistories is null, it returns an empty list. Otherwise it lazily
        /// maps each history to its variable, so a variable assigned twice at this step appears
        /// twice, and a history whose xFlowVariable is not loaded yields a null entry.
        /// </summary>
        [NotMapped]
        public IEnumerable<xFlowVariable> xFlowVariables
        {
            get
            {
                if (xFlowVariableHistories != null)
                    return xFlowVariableHistories.Select(history => history.xFlowVariable);
                return new List<xFlowVariable>();
            }
        }
    }
}
