using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Portal;


/// <summary>
/// نوع درخواست
/// </summary>
public enum xAuthType
{
    /// <summary>
    /// نام کاربری و کلمه عبور
    /// </summary>
    [Display(Name = "یوزر پسورد")]
    UserPassword = 0,
    /// <summary>
    /// رمز یکبار مصرف
    /// </summary>
    [Display(Name = "رمز یکبار مصرف")]
    OTP = 1,
    /// <summary>
    /// تک ورود
    /// </summary>
    [Display(Name = "SSO")]
    SSO = 2,
}

/// <summary>
/// نوع درخواست
/// </summary>
public enum xAuthSubType
{
    /// <summary>
    /// اکتیو دایرکتوری ویندوز
    /// </summary>
    [Display(Name = "اکتیو دایرکتوری ویندوز")]
    UserPassword_ActiveDirectory = 1,
    /// <summary>
    /// یوزر پسورد سامانه
    /// </summary>
     [Display(Name = "یوزر پسورد سامانه")]
    UserPassword_xPlatform = 2,


    /// <summary>
    /// مبتنی بر پیام کوتاه
    /// </summary>
    [Display(Name = "پیام کوتاه")]
    OTP_SMS = 11,

    /// <summary>
    /// Sub-type numbers follow the parent xAuthType: 1–9 belong to UserPassword, 11 upward to OTP
    /// and 21 upward to SSO.
    /// </summary>
    [Display(Name = "وزارت علوم")]
    SSO_USW = 21,

}

/// <summary>
/// HTML is 0, so a field never set reads as HTML.
/// </summary>
public enum xViewPageResponseType
{
    HTML = 0,
    JSON = 1,
    XML = 2,
    Text = 3
}
