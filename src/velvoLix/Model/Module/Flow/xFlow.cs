/*
 * Represents one running instance of a process version as a row of tbl_mdl_xFlow. It records who
 * started it, when it started, a tracking code, its state and its end, and it owns the steps, form
 * entries and variables whose xFlowId points to it. Initializers give every new object a random
 * tracking code and a UTC start time. PeopleSteps and Steps are not mapped, so they are never
 * stored.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Cartable;
using velvoLix.Model.Module.Process;

namespace velvoLix.Model.Module.Flow
{
    [Table("tbl_mdl_xFlow")]
    public class xFlow:xModel
    {
        [ForeignKey("xCover")]
        [Display(Name = "درخواست دهنده")]
        public Guid? xCoverId { get; set; }

        public Guid? EntryId { get; set; }

        [ForeignKey("xProcessVersion")]
        public Guid xProcessVersionId { get; set; }

        [Display(Name = "کد رهگیری")]
        public string TrackingCode { get; set; } = new Random().NextInt64(1000000000L, 9999999999L).ToString();

        [Display(Name = "تاریخ شروع فرایند")]
        public DateTime StartOn { get; set; } = DateTime.UtcNow;

        [Display(Name = "فرایند")]
        public string Title { get; set; } = string.Empty;

        [Display(Name = "موضوع")]
        public string Details { get; set; } = string.Empty;

        public bool IsSetTitleOnFlow { get; set; }
        public bool IsSetDetailsOnFlow { get; set; }

        [Display(Name = "وضعیت")]
        public string StateCode { get; set; } = string.Empty;

        [Display(Name = "وضعیت")]
        public string StateTitle { get; set; } = string.Empty;

        [Display(Name = "تاریخ تخمینی اتمام فرایند")]
        public DateTime? EstimatedTime { get; set; }

        [Display(Name = "وضعیت")]
        public xFlowState State { get; set; }

        public DateTime? EndOn { get; set; }
        public bool IsDone { get; set; }

        [Display(Name = "افراد درحال اقدام")]
        [NotMapped]
        public string? PeopleSteps { get; set; }

        [Display(Name = "گام‌های درحال اقدام")]
        [NotMapped]
        public string? Steps { get; set; }



        [InverseProperty("xFlows")]
        public virtual xCover xCover { get; set; }

        [InverseProperty("xFlows")]
        public xProcessVersion xProcessVersion { get; set; }

        [ForeignKey("xFlowId")]
        public virtual IEnumerable<xFlowStep> xFlowSteps { get; set; }

        [ForeignKey("xFlowId")]
        public virtual IEnumerable<xFormEntry> xFormEntries { get; set; }

        [ForeignKey("xFlowId")]
        public virtual IEnumerable<xFlowVariable> xFlowVariables { get; set; }
    }
}
