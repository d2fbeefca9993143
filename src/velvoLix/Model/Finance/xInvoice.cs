/*
 * Models an invoice row in tbl_fince_xInvoice: header amounts, state, deadline data, and customer
 * and seller details. It may be attached to a flow step and to a customer cover. Its line items,
 * allowed gateways and payment transactions live in xInvoiceItem, xInvoiceGateway and
 * xWalletTransaction rows, each of which carries this invoice's id as xInvoiceId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Cartable;
using velvoLix.Model.Module.Flow;

namespace velvoLix.Model.Finance
{
    [Display(Name = "صورتحساب")]
    [Table("tbl_fince_xInvoice")]
    public class xInvoice : xModel
    {
        [ForeignKey("xFlowStep")]
        public Guid? xFlowStepId { get; set; }

        [ForeignKey("CustomerCover")]
        public Guid? CustomerCoverId { get; set; }

        [Display(Name = "کد رهگیری")]
        public string SerialNumber { get; set; }

        [Display(Name = "توضیحات")]
        public string? Description { get; set; }
        
        [Display(Name = "شناسه واریز")]
        public string DepositID { get; set; } = "";

        /// <summary>
        /// The four totals are stored doubles, and this class does not derive them from the items.
        /// Whoever builds the invoice must keep them consistent with xInvoiceItems.
        /// </summary>
        public Double TotalPrice { get; set; }
        public Double TotalTaxAmount { get; set; }
        public Double TotalDiscountAmount{ get; set; }
        [Display(Name = "مبلغ قابل پرداخت")]
        public Double TotalAmount { get; set; }
        /// <summary>
        /// Null until an expiry job is scheduled for the invoice.
        /// </summary>
        public String? ExpireJobId { get; set; }
        public DateTime? DeadlineDate { get; set; }
        /// <summary>
        /// Starts at TimeSpan.Zero rather than null, so it always holds a duration even when
        /// DeadlineDate is null.
        /// </summary>
        public TimeSpan ExtensionTime { get; set; } = TimeSpan.Zero;
        [Display(Name = "وضعیت")]
        public InvoiceState State { get; set; }

        
        [Display(Name = "نام مشتری")]
        public string? CustomerName { get; set; }
        /// <summary>
        /// Customer address and registration details are columns of the invoice itself, separate
        /// from the CustomerCover row. They keep whatever was written here even if that cover
        /// changes later.
        /// </summary>
        public string? CustomerProvince { get; set; }
        public string? CustomerCity { get; set; }
        public string? CustomerAddress { get; set; }
        public string? CustomerPostalCode { get; set; }
        public string? CustomerEconomicalNumber { get; set; }
        public string? CustomerRegistrationNumber { get; set; }
        public string? CustomerPhoneNumber { get; set; }

        
        [Display(Name = "نام فروشنده")]
        public string? SellerName { get; set; }
        /// <summary>
        /// Seller details are likewise stored directly on the invoice rather than read through a
        /// related row.
        /// </summary>
        public string? SellerProvince { get; set; }
        public string? SellerCity { get; set; }
        public string? SellerAddress { get; set; }
        public string? SellerPostalCode { get; set; }
        public string? SellerEconomicalNumber { get; set; }
        public string? SellerRegistrationNumber { get; set; }
        public string? SellerPhoneNumber { get; set; }

        
        [InverseProperty("xInvoices")]
        public virtual xFlowStep xFlowStep { get; set; }
        [InverseProperty("xInvoices")]
        public virtual xCover CustomerCover { get; set; }

        [ForeignKey("xInvoiceId")]
        public virtual IEnumerable<xInvoiceGateway> xInvoiceGateways { get; set; }
        [ForeignKey("xInvoiceId")] 
        public virtual IEnumerable<xInvoiceItem> xInvoiceItems { get; set; } 
        [ForeignKey("xInvoiceId")] 
        public virtual IEnumerable<xWalletTransaction> xWalletTransactions { get; set; }
    }
}
