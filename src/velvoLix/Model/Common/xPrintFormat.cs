/*
 * Stored print template: it names and describes the template, keeps its content as raw bytes in
 * Data, and records a type. Module print-format links and finance settings refer to it through
 * xPrintFormatId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Module.Data;
using velvoLix.Model.Finance;

namespace velvoLix.Model.Common
{
    [Display(Name = "قالب چاپی")]
    [Table("tbl_cmn_xPrintFormat")]
    public class xPrintFormat : xModel
    {
        #region Properties

        [Display(Name = "Name")]
        public string Name { get; set; }

        [Display(Name = "توضیحات")]
        public string Description { get; set; }

        [Display(Name = "عنوان")]
        public string Title { get; set; }

        [Display(Name = "توسط")]
        public string Author { get; set; }

        /// <summary>
        /// Content is an opaque byte array, and no encoding or format is stated in this class.
        /// </summary>
        [Display(Name = "Data")]
        public Byte[] Data { get; set; }

        public PrintFormatType Type { get; set; }

        #endregion

        #region Relational Properties

        [ForeignKey("xPrintFormatId")]
        public virtual IEnumerable<xModulePrintFormat> xModulePrintFormats { get; set; }

        [ForeignKey("xPrintFormatId")]
        public virtual IEnumerable<xFinanceSetting> xFinanceSettings { get; set; }
        
        #endregion
    }
}
