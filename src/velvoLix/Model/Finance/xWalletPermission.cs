/*
 * Grants a person an amount on a wallet for a date range and cycle, together with a type and an
 * enable flag. The wallet and person are held only as navigation properties, and no key properties
 * are declared here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Org;

namespace velvoLix.Model.Finance
{
    [Display(Name = "دسترسی‌های کیف پول")]
    [Table("tbl_fince_xWalletPermission")]
    public class xWalletPermission : xModel
    {
        public xWallet xWallet { get; set; }
        public xPeople xPeople { get; set; }
        public double Amount { get; set; }
        public PermissionCycle Cycle { get; set; }
        public xWalletPermissionType Type { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public Boolean IsEnable { get; set; }
    }
}
