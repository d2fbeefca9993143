using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model;

/// <summary>
/// نوع ورود به سایت
/// </summary>
public enum xWebsiteLoginType
{
    /// <summary>
    /// غیر فعال
    /// </summary>
    [Display(Name = "غیرفعال")]
    None = 0,

    /// <summary>
    /// کلمه عبور
    /// </summary>
    [Display(Name = "کلمه عبور")]
    Password = 1,

    /// <summary>
    /// کد اعتبار سنجی
    /// </summary>
    [Display(Name = "کد اعتبار سنجی")]
    Code = 2,

    /// <summary>
    /// کد اعتبار سنجی و کلمه عبور
    /// </summary>
    [Display(Name = "کد اعتبار سنجی و کلمه عبور")]
    PasswordAndCode = 3,

    /// <summary>
    /// دامین
    /// </summary>
    [Display(Name = "دامین")]
    Domain = 4,
}
