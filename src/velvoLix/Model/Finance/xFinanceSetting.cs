/*
 * Holds finance options as a row of tbl_fince_xFinanceSetting: an optional print format and
 * indicator for invoices, plus a flag for whether ordinary users may print them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Common;

namespace velvoLix.Model.Finance
{
    [Display(Name = "حساب")]
    [Table("tbl_fince_xFinanceSetting")]
    public class xFinanceSetting : xModel
    {
        [ForeignKey("xPrintFormat")]
        [Display(Name = "قالب چاپی صورت‌حساب")]
        public Guid? xPrintFormatId { get; set; }

        [ForeignKey("xIndicator")]
        [Display(Name = "اندیکاتور صورت‌حساب")]
        public Guid? xIndicatorId { get; set; }

        /// <summary>
        /// No initializer, so printing by ordinary users stays false until a setting row sets it.
        /// </summary>
        [Display(Name = "آیا کاربران عادی می‌توانند صورت‌حساب را چاپ کنند؟")]
        public Boolean UsersCanPrint { get; set; }


        [InverseProperty("xFinanceSettings")]
        public virtual xPrintFormat? xPrintFormat { get; set; }
        [InverseProperty("xFinanceSettings")]
        public virtual xIndicator? xIndicator { get; set; }
    }
}
