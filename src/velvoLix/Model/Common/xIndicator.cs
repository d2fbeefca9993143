/*
 * Numbering indicators: xIndicator keeps a format, a counter start and step, and the last number
 * and string issued. Each xIndicatorDetail records one issued number against the Id of the item it
 * was issued for. GetTitleOfRequested turns that Id into a readable label by Type, querying the
 * flow or form-entry service through the given context for processes and forms.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using velvoLix.Model.Basic;
using velvoLix.Model.Finance;
using velvoLix.Model.Module.Data;
using velvoLix.Model.Module.Form;
using velvoLix.Model.Module.Flow;
using velvoLix.Service.Module.Flow;
using velvoLix.Basic;
using Microsoft.IdentityModel.Tokens;
using System.Linq;
using System.Linq.Expressions;

namespace velvoLix.Model.Common
{

    [Display(Name = "اندیکاتور")]
    [Table("tbl_cmn_xIndicator")]
    public class xIndicator : xModel
    {
        #region Properties

        [Display(Name = "عنوان")]
        public string? Title { get; set; }

        [Display(Name = "فرمت صدور")]
        public string? Format { get; set; }

        [Display(Name = "آخرین مقدار شمارنده")]
        public int? LastNumber { get; set; }

        [Display(Name = "آخرین شماره صادره")]
        public string? LastFormat { get; set; }

        [Display(Name = "آیا پس از تغییر فرمت شمارنده از ابتدا شروع کند؟")]
        public bool IsResetCOCF { get; set; }


        /// <summary>
        /// StartCounter and StepCounter both default to 1. Together with IsResetCOCF they are
        /// settings only; no counting happens in this class.
        /// </summary>
        [Display(Name = "شروع شمارنده")]
        public int StartCounter { get; set; } = 1;

        [Display(Name = "طول گام شمارنده")]
        public int StepCounter { get; set; } = 1;
        
        #endregion

        #region Relational Properties

        [ForeignKey("xIndicatorId")]
        public virtual IEnumerable<xIndicatorDetail>? xIndicatorDetails { get; set; }


        [ForeignKey("xIndicatorId")]
        public virtual IEnumerable<xFinanceSetting>? xFinanceSettings { get; set; }
        
        #endregion
    }


    [Display(Name = "اندیکاتور صادره")]
    [Table("tbl_cmn_xIndicatorDetail")]
    public class xIndicatorDetail : xModel
    {
        #region Privates

        /// <summary>
        /// Builds a display label for RequestedId according to Type. The Process and Form cases
        /// each run one query through a new service on the given context, and return the text
        /// Incorrect Relation when no row matches.
        /// </summary>
        public string? GetTitleOfRequested(xContext context)
        {
            switch (Type)
            {
                case IndicatorType.Process:
                    // Projects only Title and TrackingCode and takes the first match. For example,
                    // tracking code A17 with title Leave gives "A17 - Leave", and an empty title
                    // gives just "A17".
                    var flow = new xFlowService(context).Where(a => a.Id == RequestedId).ToList(a => new
                    {
                        a.Title,
                        a.TrackingCode
                    }).FirstOrDefault();
                    if (flow == null) return "Incorrect Relation";
                    return $"{flow.TrackingCode}{(flow.Title.IsNullOrEmpty() ? "" : $" - {flow.Title}")}";
                case IndicatorType.Form:
                    var formEntry = new xFormEntryService(context).Where(a => a.Id == RequestedId).ToList(a => new
                    {
                        a.EntryId
                    }).FirstOrDefault();
                    if (formEntry == null) return "Incorrect Relation";
                    // Takes the 12 characters starting at index 24 of the string form. For a Guid
                    // in the default 36-character form, index 24 is just after the fourth hyphen,
                    // so the result is the last 12 hex digits. A string shorter than 36 characters
                    // throws ArgumentOutOfRangeException.
                    return $"{formEntry.EntryId}".Substring(24, 12);
                case IndicatorType.Finance:
                    // Finance and every other type skip the lookup and shorten RequestedId itself
                    // the same way.
                    return $"{RequestedId}".Substring(24, 12);
                default:
                    return $"{RequestedId}".Substring(24, 12);
            }

        }
        #endregion
        #region Properties

        [Display(Name = "صادر شده برای")]
        public Guid RequestedId { get; set; }

        [Display(Name = "اندیکاتور")]
        [ForeignKey(nameof(xIndicator))]
        public Guid xIndicatorId { get; set; }

        [Display(Name = "نوع اندیکاتور")]
        public IndicatorType Type { get; set; }

        [Display(Name = "شماره صادره")]
        public string? Format { get; set; }
        #endregion

        #region Relational Properties

        [Display(Name = "اندیکاتور")]
        [InverseProperty(nameof(xIndicator.xIndicatorDetails))]
        public virtual xIndicator xIndicator { get; set; }

        #endregion
    }
}
