/*
 * Records a person's wallet in tbl_fince_xWallet with active and blocked balances, a default flag
 * and an enable switch. The transactions posted against it are collected by xWalletId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Org;

namespace velvoLix.Model.Finance
{
    [Display(Name = "کیف پول")]
    [Table("tbl_fince_xWallet")]
    public class xWallet : xModel
    {
        [ForeignKey("xPeople")]
        [Display(Name = "مالک کیف پول")]
        public Guid xPeopleId { get; set; }

        [Display(Name = "موجودی")]
        public double ActiveBalance { get; set; }

        [Display(Name = "موجودی بلوکه شده")]
        public double BlockedBalance { get; set; }

        [Display(Name = "عنوان")]
        public String Title { get; set; }

        public bool IsDefault { get; set; }

        /// <summary>
        /// Starts true, so a new wallet is enabled.
        /// </summary>
        [Display(Name = "وضعیت")]
        public Boolean IsEnable { get; set; } = true;

        /// <summary>
        /// Not mapped to a column, so it is zero unless the query that loads the wallet sets it.
        /// </summary>
        [Display(Name = "تعداد تراکنش‌ها")]
        [NotMapped]
        public int TransactionCount { get; set; }


        [InverseProperty("xWallets")] public virtual xPeople xPeople { get; set; }

        [ForeignKey("xWalletId")]
        public virtual IEnumerable<xWalletTransaction> xWalletTransactions { get; set; }
    }
}
