/*
 * Maps a bank account record to tbl_fince_xAccount, which a person or an organisation may own.
 * Payment gateways and wallet transactions point to it through their xAccountId keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Org;

namespace velvoLix.Model.Finance
{
    [Display(Name = "حساب")]
    [Table("tbl_fince_xAccount")]
    public class xAccount : xModel
    {
        /// <summary>
        /// Both owner keys are nullable, and nothing in this class requires exactly one of them. An
        /// account may therefore name a person, an organisation, both or neither.
        /// </summary>
        [ForeignKey("xPeople")]
        [Display(Name = "کاربر مالک")]
        public Guid? xPeopleId { get; set; }

        [ForeignKey("xOrg")]
        [Display(Name = "سازمان مالک")]
        public Guid? xOrgId { get; set; }

        [Display(Name = "عنوان")]
        public String Title { get; set; }

        [Display(Name = "تایید شده؟")]
        public Boolean IsVerified { get; set; }

        [Display(Name = "شماره حساب")]
        public String? AccountNumber { get; set; }

        [Display(Name = "شماره کارت")]
        public String? CartNumber { get; set; }

        [Display(Name = "شماره شبا")]
        public String? ShabaNumber { get; set; }

        /// <summary>
        /// Expiry is kept as two separate nullable integers rather than a date, so either part can
        /// be absent.
        /// </summary>
        [Display(Name = "سال انقضا")]
        public int? ExpireYear { get; set; }

        [Display(Name = "ماه انقضا")]
        public int? ExpireMonth { get; set; }




        [InverseProperty("xAccounts")]
        public virtual xPeople? xPeople { get; set; }
        [InverseProperty("xAccounts")]
        public virtual xOrg? xOrg { get; set; }
        [ForeignKey("xAccountId")]
        public virtual IEnumerable<xGateway>? xGateways { get; set; }
        [ForeignKey("xAccountId")]
        public virtual IEnumerable<xWalletTransaction>? xWalletTransactions { get; set; }
    }
}
