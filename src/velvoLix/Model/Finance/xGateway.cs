/*
 * Describes a payment gateway that belongs to exactly one account through the required xAccountId.
 * Invoice links and wallet transactions refer back to it by xGatewayId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Finance
{
    [Display(Name = "درگاه پرداخت")]
    [Table("tbl_fince_xGateway")]
    public class xGateway : xModel
    {
        [ForeignKey("xAccount")]
        [Display(Name = "حساب")]
        public Guid xAccountId { get; set; }

        [Display(Name = "نوع درگاه")]
        public GatewayType Type { get; set; }

        [Display(Name = "عنوان")]
        public String Title { get; set; }

        /// <summary>
        /// Starts true, so a newly created gateway is active unless it is switched off explicitly.
        /// </summary>
        [Display(Name = "آیا هم‌اکنون درگاه فعال است؟")]
        public Boolean IsEnable { get; set; } = true;

        [Display(Name = "MerchantKey")]
        public String? MerchantKey { get; set; }

        /// <summary>
        /// Left false unless set, so a new gateway is not marked for wallet deposits.
        /// </summary>
        [Display(Name = "آیا کاربر میتواند از این درگاه برای شارژ کیف پول خود استفاده کند؟")]
        public Boolean CanUseForDepositWallet { get; set; }

        [InverseProperty("xGateways")]
        public virtual xAccount xAccount { get; set; }

        [ForeignKey("xGatewayId")]
        public virtual IEnumerable<xInvoiceGateway> xInvoiceGateways { get; set; }
        [ForeignKey("xGatewayId")]
        public virtual IEnumerable<xWalletTransaction> xWalletTransactions { get; set; }
    }
}
