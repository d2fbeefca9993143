/*
 * Records one assignment of a flow variable at a given step, with its value and time. These rows
 * join xFlowVariable and xFlowStep as many-to-many.
 */
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Module.Flow
{
    [Table("tbl_mdl_xFlowVariableHistory")]
    public class xFlowVariableHistory : xModel
    {
        [ForeignKey("xFlowVariable")]
        public Guid xFlowVariableId { get; set; }

        [ForeignKey("xFlowStep")]
        public Guid xFlowStepId { get; set; }

        public string Value { get; set; } = string.Empty;
        /// <summary>
        /// Has no initializer, so it is DateTime.MinValue unless the caller sets it.
        /// </summary>
        public DateTime AssignedOn { get; set; }

        [InverseProperty("xFlowVariableHistories")]
        public virtual xFlowVariable xFlowVariable { get; set; }

        [InverseProperty("xFlowVariableHistories")]
        public virtual xFlowStep xFlowStep { get; set; }
    }
}
