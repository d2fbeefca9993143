/*
 * Entity for tbl_cmn_xPivotTableShare that links an xPivotTable to an xCover through two required
 * Guid keys.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Cartable;

namespace velvoLix.Model.Common
{
    /// <summary>
    /// Shares one pivot table with one cover.
    /// </summary>
    [Table("tbl_cmn_xPivotTableShare")]
    public class xPivotTableShare : xModel
    {
        [ForeignKey("xPivotTable")]
        public Guid xPivotTableId { get; set; }

        [ForeignKey("xCover")]
        public Guid xCoverId { get; set; }

        /// <summary>
        /// Both navigations pair with a collection named xPivotTableShares on their own side, so
        /// each pivot table and each cover lists its shares.
        /// </summary>
        [InverseProperty("xPivotTableShares")]
        public virtual xPivotTable? xPivotTable { get; set; }

        [InverseProperty("xPivotTableShares")]
        public virtual xCover? xCover { get; set; }
    }
}
