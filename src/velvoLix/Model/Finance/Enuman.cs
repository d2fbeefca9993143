/*
 * Finance enums for wallet permission kinds, transaction outcome and direction, payment gateway,
 * permission cycle and invoice state. In several of them the sign carries meaning: negative values
 * mark failure, cancellation, expiry or withdrawal, and zero or positive values the normal path.
 */
using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Finance;
public enum xWalletPermissionType
{
    [Display(Name = "واریز")]Deposit = 0,
    [Display(Name = "برداشت")]Withdraw = 1,
}

public enum TransactionState
{
    [Display(Name = "ناموفق")]Failed = -1,
    [Display(Name = "موفق")]Success = 1
}

public enum GatewayType
{
    /// <summary>
    /// DepositSlip takes -1 to set manual slip entry apart from the two online gateways at 0 and 1.
    /// </summary>
    [Display(Name = "ثبت فیش واریزی")] DepositSlip = -1,
    [Display(Name = "درگاه پرداخت زرین پال")]zarinpal = 0,
    [Display(Name = "درگاه پرداخت سپ")]sep = 1
}


/// <summary>
/// Numbers are not in period length order: Monthly is 0, Dayly 1, Weekly 2.
/// </summary>
public enum PermissionCycle
{
    [Display(Name = "ماهیانه")]Monthly = 0,
    [Display(Name = "روزانه")]Dayly = 1,
    [Display(Name = "هفتگی")]Weekly = 2,
}


public enum InvoiceState
{
    [Display(Name = "منقضی شده")]Expire = -2,
    [Display(Name = "لغو شده")]Cancel = -1,
    [Display(Name = "در انتظار پرداخت")]Doing = 0,
    [Display(Name = "پرداخت شده")]paid = 1
}

public enum TransactionType
{
    [Display(Name = "برداشت")] Withdrawal = -1,
    [Display(Name = "واریز")]Deposit = 1
}
