/*
 * Join table tbl_fince_xInvoiceGateway, linking one invoice to one payment gateway. Both keys are
 * required Guids, so each row names exactly one of each, which gives a many-to-many link between
 * invoices and gateways.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Finance
{
    [Display(Name = "درگاه پرداخت صورتحساب")]
    [Table("tbl_fince_xInvoiceGateway")]
    public class xInvoiceGateway : xModel
    {
        [ForeignKey("xInvoice")] public Guid xInvoiceId { get; set; }
        [ForeignKey("xGateway")] public Guid xGatewayId { get; set; }

        [InverseProperty("xInvoiceGateways")] public virtual xInvoice xInvoice { get; set; }
        [InverseProperty("xInvoiceGateways")] public virtual xGateway xGateway { get; set; }
    }
}
