/*
 * Logs one movement on a wallet in tbl_fince_xWalletTransaction. A transaction must name a wallet,
 * and may name the account, requesting person, gateway and invoice involved. It also holds type,
 * state, amounts, bank reference data, masked and hashed card values, and a date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Org;

namespace velvoLix.Model.Finance
{
    [Table("tbl_fince_xWalletTransaction")]
    public class xWalletTransaction : xModel
    {
        [ForeignKey("xWallet")] 
        [Display(Name = "ولت")]
        public Guid xWalletId { get; set; }

        [ForeignKey("xAccount")]
        [Display(Name = "حساب")]
        public Guid? xAccountId { get; set; }

        [ForeignKey("xPeople")] 
        [Display(Name = "کاربر درخواست دهنده")]
        public Guid? xPeopleId { get; set; }

        [ForeignKey("xGateway")]
        [Display(Name = "درگاه پرداخت")]
        public Guid? xGatewayId { get; set; }

        [ForeignKey("xInvoice")] 
        [Display(Name = "صورتحساب")]
        public Guid? xInvoiceId { get; set; }
        
        [Display(Name = "نوع تراکنش")]
        public TransactionType TransactionType { get; set; }
        
        /// <summary>
        /// Defaults to Failed, so a transaction counts as failed until code records another state.
        /// </summary>
        [Display(Name = "وضعیت")]
        public TransactionState State { get; set; } = TransactionState.Failed;
        
        [Display(Name = "وضعیت")]
        public String StateTitle { get; set; }
        
        /// <summary>
        /// Payable amount and amount actually paid are kept as two separate fields, so they need
        /// not match.
        /// </summary>
        [Display(Name = "مبلغ قابل پرداخت")]
        public double OrginalAmount { get; set; }
        
        [Display(Name = "مبلغ پرداخت شده")]
        public double AffectiveAmount { get; set; }

        [Display(Name = "شماره مرجع بانک")]
        public String? BankReferenceNumber { get; set; }

        [Display(Name = "رسید دیجیتال")]
        public String? ReferenceNumber { get; set; }

        /// <summary>
        /// Card data exists here only in hashed and masked forms; there is no field for the full
        /// card number.
        /// </summary>
        [Display(Name = "شماره کارت هش شده")]
        public String? HashedBankCard { get; set; }

        [Display(Name = "شماره کارت مختش")]
        public String? MaskedBankCard { get; set; }

        /// <summary>
        /// Nullable, so a transaction may exist before a date is recorded.
        /// </summary>
        [Display(Name = "تاریخ")]
        public DateTime? Date { get; set; }

        [InverseProperty("xWalletTransactions")] 
        public virtual xWallet xWallet { get; set; }

        [InverseProperty("xWalletTransactions")]
        public virtual xAccount xAccount { get; set; }

        [InverseProperty("xWalletTransactions")] 
        public virtual xPeople xPeople { get; set; }

        [InverseProperty("xWalletTransactions")] 
        public virtual xGateway xGateway { get; set; }

        [InverseProperty("xWalletTransactions")] 
        public virtual xInvoice xInvoice { get; set; }
    }
}
