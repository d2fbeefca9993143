/*
 * Ties a form entry to its form, to the cover that made it and, optionally, to a flow, as a row of
 * tbl_mdl_xFormEntry.
 */
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Cartable;
using velvoLix.Model.Module.Form;

namespace velvoLix.Model.Module.Flow
{
    [Table("tbl_mdl_xFormEntry")]
    public class xFormEntry:xModel
    {
        [ForeignKey("xFlow")]
        public Guid? xFlowId { get; set; }

        [ForeignKey("xCover")]
        public Guid xCoverId { get; set; } 

        [ForeignKey("xForm")]
        public Guid xFormId { get; set; }
        /// <summary>
        /// A plain Guid column with no ForeignKey attribute, so Entity Framework adds no
        /// relationship for it.
        /// </summary>
        public Guid EntryId { get; set; }



        [InverseProperty("xFormEntries")]
        public virtual xFlow xFlow { get; set; }

        [InverseProperty("xFormEntries")]
        public virtual xCover xCover { get; set; }

        [InverseProperty("xFormEntries")]
        public virtual xForm xForm { get; set; }
    }
}
