/*
 * Stores a saved report definition in tbl_cmn_xPivotTable: a title, a description and its settings
 * as JSON text. Each definition is tied to one xCover row and is shared through xPivotTableShare
 * rows that carry its id as xPivotTableId.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using xBasic.Common;
using velvoLix.Model.Basic;
using velvoLix.Model.Cartable;


namespace velvoLix.Model.Common
{
    [Display(Name = "گزارش ساز")]
    [Table("tbl_cmn_xPivotTable")]
    public class xPivotTable : xModel
    {
        #region -> Properties <-
        
        public string Description { get; set; }
        /// <summary>
        /// Kept as raw JSON text, and nothing here parses or validates it.
        /// </summary>
        public string jsonConfig { get; set; }
        public String Title { get; set; } = String.Empty;

        #endregion

        #region -> ForeignKeys <-

        /// <summary>
        /// Non-nullable, so every pivot table belongs to a cover. The initial value comes from
        /// Defaults.Guid until a real cover id is assigned.
        /// </summary>
        [ForeignKey("xCover")]
        public Guid xCoverId { get; set; } = Defaults.Guid;
        

        #endregion    

        #region -> LookUps <- 

        [InverseProperty("xPivotTables")]
        public virtual xCover? xCover { get; set; }

        #endregion

        #region -> ForeignKeyTables <-
        
        [ForeignKey("xPivotTableId")]
        public virtual IEnumerable<xPivotTableShare> xPivotTableShares { get; set; }

        #endregion
    }
}
