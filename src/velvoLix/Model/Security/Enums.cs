using System.ComponentModel.DataAnnotations;
namespace velvoLix.Model.Security
{
    /// <summary>
    /// Members take implicit values from declaration order, so reordering or inserting one changes
    /// their numeric values.
    /// </summary>
    public enum xLogoutType
    {
        [Display(Name = "انقضای زمان نشست")] Time,
        [Display(Name = "خروج توسط کاربر")] User,
        [Display(Name = "خروج توسط مدیر سامانه")] Admin,
        [Display(Name = "تغییرات امنیتی")] Security,
        [Display(Name = "تجاوز از حد مجاز نشست\u200Cهای همزمان")] OverFlow
    }

    public enum xResultType
    {
        Success,     // عملیات موفق
        Failed,      // عملیات ناموفق - خطای متداول
        Denied,      // دسترسی رد شده (Forbidden)
        Invalid,     // داده نامعتبر
        NotFound,    // یافت نشد
        Exception,   // خطای سرور / استثنا
        Timeout,     // زمان انتظار
        Unknown      // حالت ناشناخته
    }

    public enum xUserType
    {
        System,
        Admin,
        User
    }
}
