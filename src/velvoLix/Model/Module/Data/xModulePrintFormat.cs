/*
 * Joins a module to a print format as one row of tbl_mdl_xModulePrintFormat per pairing, and each
 * row carries an enable flag. The navigations resolve against the xModulePrintFormats collections
 * on xModule and xPrintFormat.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Common;
using velvoLix.Model.Module.Basic;

namespace velvoLix.Model.Module.Data
{
    [Table("tbl_mdl_xModulePrintFormat")]
    public class xModulePrintFormat : xModel
    {
        [ForeignKey("xModule")]
        [Display(Name = "ماژول")]
        public Guid xModuleId { get; set; }
        [ForeignKey("xPrintFormat")]
        [Display(Name = "قالب چاپی")]
        public Guid xPrintFormatId { get; set; }

        /// <summary>
        /// The dashboard, permission and form enable flags in this model start false, but this one
        /// starts true, so a new link is active at once.
        /// </summary>
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; } = true;

        [InverseProperty("xModulePrintFormats")]
        public virtual xModule xModule { get; set; }

        [InverseProperty("xModulePrintFormats")]
        public virtual xPrintFormat xPrintFormat { get; set; }
    }
}
