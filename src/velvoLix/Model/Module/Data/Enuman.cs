/*
 * Declares the kinds of report action and report column, each member carrying a Display name.
 */
using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Module.Data;


/// <summary>
/// TopInsert is 4 even though it is listed first. Values 0–6 are all in use.
/// </summary>
public enum xReportActionType
{
    [Display(Name = "افزودن فرم اصلی")] TopInsert = 4,
    [Display(Name = "افزودن")] Insert = 0,
    [Display(Name = "ویرایش")]Edit = 1,
    [Display(Name = "حذف")]Delete = 2,
    [Display(Name = "سایر")]Other = 3,

    [Display(Name = "قالب چاپی تکی")] PrintFormat = 5,
    [Display(Name = "قالب چاپی لیست")] PrintFormatList = 6,
    /// <summary>
    /// DoSelf takes 7, one past PrintFormatList.
    /// </summary>
    [Display(Name = "اجرای مستقیم")] DoSelf = 7,
}

public enum xReportColumnType
{
    /// <summary>
    /// A new xReportColumn whose Type is never set holds Simple.
    /// </summary>
    [Display(Name = "ساده")] Simple = 0,
    [Display(Name = "پول")] Money = 1,
    [Display(Name = "عدد")] Number = 2,
    [Display(Name = "متن")] Text = 3,
    /// <summary>
    /// The calendar of a date column is chosen through its Type, not a separate setting.
    /// </summary>
    [Display(Name = "تاریخ شمسی")] PersianDate = 4,
    [Display(Name = "تاریخ میلادی")] MiladiDate = 5,
    [Display(Name = "مدت")] Duration = 6
}
