/*
 * Stores a Header and Data string pair for one flow step in tbl_mdl_xFlowStepDataHistory, and a
 * step can own many such rows through xFlowStep.xFlowStepDataHistories.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Module.Flow
{
    [Table("tbl_mdl_xFlowStepDataHistory")]
    public class xFlowStepDataHistory : xModel
    {
        [ForeignKey("xFlowStep")]
        public Guid xFlowStepId { get; set; }
        public string Data { get; set; } = string.Empty;
        public string Header { get; set; } = string.Empty;

        [InverseProperty("xFlowStepDataHistories")]
        public virtual xFlowStep xFlowStep { get; set; }
    }
}
