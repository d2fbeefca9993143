using System.ComponentModel.DataAnnotations;

namespace xBasic.Common;

/// <summary>
/// نوع خطا بر اساس جایی که اکسپشن روی می دهد
/// </summary>
public enum xErrorType
{
    /// <summary>
    /// ناشناخته
    /// </summary>
    [Display(Name = "ناشناخته"  )] Unknown,

    /// <summary>
    /// ورود
    /// </summary>
    [Display(Name = "در زمان لاگین")] Login,

    /// <summary>
    /// نشست کاری
    /// </summary>
    [Display(Name = "نشست")] Session,

    /// <summary>
    /// مدیر داده ها
    /// </summary>
    [Display(Name = "دیتا")] DataManager,

    /// <summary>
    /// پایگاه داده
    /// </summary>
    [Display(Name = "پایگاه داده")] Database,

    /// <summary>
    /// حذف مستقیم سطر از جدول
    /// </summary>
    [Display(Name = "حذف سطر")] EFDirectDelete,

    /// <summary>
    /// تایمر فرایند
    /// </summary>
    [Display(Name = "تایمر فرایند")] BPMNTimer,

    /// <summary>
    /// سرویس فرایند
    /// </summary>
    [Display(Name = "سرویس فرایند")] BPMNServices,

    /// <summary>
    /// سرویس QCode
    /// </summary>
    [Display(Name = "Qcode")] Qcode
}
