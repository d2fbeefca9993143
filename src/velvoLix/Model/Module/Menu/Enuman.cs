/*
 * Kinds of menu item, and the places a menu can be shown.
 */
using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Module.Menu;

/// <summary>
/// Process is 3, leaving 2 unused; System 98 and Other 99 sit apart from the content kinds 0-5.
/// </summary>
public enum xMenuItemType
{
    /// <summary>
    /// فرم
    /// </summary>
    [Display(Name = "فرم")] Form = 0,
    /// <summary>
    /// گزارش
    /// </summary>
    [Display(Name = "گزارش")] Report = 1,
    /// <summary>
    /// فرایند
    /// </summary>
    [Display(Name = "فرایند")] Process = 3,
    [Display(Name = "داشبورد")] Dashboard = 4,
    [Display(Name = "صفحه")] Page = 5,
    [Display(Name = "سیستمی")] System = 98,
    [Display(Name = "غیره")] Other = 99
}

/// <summary>
/// Starts at 1, so 0 matches no show place.
/// </summary>
public enum xMenuShowType
{
    [Display(Name = "منو بغل")]
    Menu = 1,
    [Display(Name = "صفحه نخست")]
    HomePage = 2,
    [Display(Name = "مگامنو")]
    MegaMenu = 3,
    [Display(Name = "پروفایل")]
    ProfileMenu = 4,
    [Display(Name = "منو صفحه لاگین")]
    LoginMenu = 5
}
