/*
 * Declares five enums with fixed values for indicators, lookups, SMS or call sending, app
 * platforms and print formats; only IndicatorType's members carry Display names.
 */
using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Common;

public enum IndicatorType
{
    [Display(Name = "فرایند")]Process = 0,
    [Display(Name = "فرم")]Form = 1,
    [Display(Name = "صورت‌حساب")]Finance = 2,
    [Display(Name = "شماره‌گذار")]Indicator = 3,
}


/// <summary>
/// Other is 99, leaving 3–98 free for new lookup kinds.
/// </summary>
public enum LookupType
{
    Login = 0,
    Notification = 1,
    Payment = 2,
    Other = 99
}

public enum SMSType
{
    SMS = 0,
    Call = 1,
    SMSLookup = 2,
    CallLookup = 3
}

public enum AppType
{
    Windows=0,
    Android=1,
    Web=2
}

public enum PrintFormatType
{
    /// <summary>
    /// An unset PrintFormatType reads as Public, its zero value.
    /// </summary>
    Public = 0,
    Finance = 1
}
