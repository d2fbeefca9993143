/*
 * Workflow enums: the action recorded on a paraph, the state of each flow step, and the state of a
 * whole flow.
 */
using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Module.Flow;

public enum ParaphType
{
    [Display(Name = "تایید")] Accept = 1,
    [Display(Name = "بازگشت")] Return = 2,
    [Display(Name = "عدم تایید")] Reject = 3,
    [Display(Name = "ارجاع")] Refer = 4,
    /// <summary>
    /// System, Draft, Cancel and Other (96-99) sit apart from the user actions 1-4, so new user
    /// actions fit in 5-95 without a clash.
    /// </summary>
    [Display(Name = "سیستم")] System = 96,
    [Display(Name = "پیش‌نویس")] Draft = 97,
    [Display(Name = "لغو")] Cancel = 98,
    [Display(Name = "غیره")] Other = 99
}


/// <summary>
/// Doing is 4, after Done at 3, so numeric order is not progress order and a test such as state
/// &lt; Done leaves Doing out.
/// </summary>
public enum xFlowStepState
{
    /// <summary>
    ///     دیده نشده
    /// </summary>
    [Display(Name = "مشاهده نشده")]NotSeen = 1,

    /// <summary>
    ///     دیده شده
    /// </summary>
    [Display(Name = "مشاهده شده")]Seen = 2,

    /// <summary>
    ///     اقدام شده
    /// </summary>
    [Display(Name = "اقدام شده")]Done = 3,

    /// <summary>
    ///     در حال انجام
    /// </summary>
    [Display(Name = "در حال انجام")]Doing = 4
}

/// <summary>
/// Negative values mark Canceled and Draft; 0 is Running, so an unset xFlowState reads as Running.
/// </summary>
public enum xFlowState
{
    [Display(Name = "لغو شده")] Canceled = -2,
    [Display(Name = "پیش‌نویس")]Draft = -1,
    [Display(Name = "در حال اجرا")]Running = 0,
    [Display(Name = "انجام شده")]Done = 1,
    [Display(Name = "بسته شده")]Closed = 2,
    [Display(Name = "آرشیو شده")]Archived = 3
}
