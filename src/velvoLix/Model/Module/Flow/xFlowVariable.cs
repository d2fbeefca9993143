/*
 * Holds one keyed value per flow in tbl_mdl_xFlowVariable, and its per-step assignments are kept
 * as xFlowVariableHistory rows.
 */
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Module.Flow
{
    [Table("tbl_mdl_xFlowVariable")]
    public class xFlowVariable : xModel
    {
        [ForeignKey("xFlow")]
        public Guid xFlowId { get; set; }
        public string Key { get; set; }
        public string Value { get; set; } = string.Empty;

        [InverseProperty("xFlowVariables")]
        public virtual xFlow xFlow { get; set; }

        [ForeignKey("xFlowVariableId")]
        public virtual IEnumerable<xFlowVariableHistory> xFlowVariableHistories { get; set; }


        /// <summary>
        /// Mirrors xFlowStep.xFlowVariables. It returns an empty list when the histories are not
        /// loaded, and otherwise one step per history, so a step that assigned the value more than
        /// once repeats.
        /// </summary>
        [NotMapped]
        public IEnumerable<xFlowStep> FlowSteps
        {
            get
            {
                if (xFlowVariableHistories != null)
                    return xFlowVariableHistories.Select(history => history.xFlowStep);
                return new List<xFlowStep>();
            }
        }
    }
}
