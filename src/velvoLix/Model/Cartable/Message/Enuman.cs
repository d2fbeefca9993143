using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Cartable.Message;

/// <summary>
/// نوع مجوز پیام
/// </summary>
public enum xMessagePermissionType
{
    /// <summary>
    /// مشاهده پیام
    /// </summary>
    [Display(Name = "پیام")] Message = 1,
    /// <summary>
    /// مشاهده پیوست های پیام
    /// </summary>
    [Display(Name = "پیوست")] File =2
}

/// <summary>
/// نوع مرجع پیام
/// </summary>
public enum xMessageReferenceType
{
    /// <summary>
    /// جهت اقدام
    /// </summary>
    [Display(Name = "جهت اقدام")] Action = 1,
    /// <summary>
    /// جهت بررسی
    /// </summary>
    [Display(Name = "جهت بررسی")] Survey = 2,
    /// <summary>
    /// جهت پیگیری
    /// </summary>
    [Display(Name = "جهت پیگیری")] FollowUp = 3,
    /// <summary>
    /// جهت اطلاع
    /// </summary>
    [Display(Name = "جهت اطلاع")] Notice = 4,
    /// <summary>
    /// جهت یادآوری
    /// </summary>
    [Display(Name = "جهت یادآوری")] Remind =5
}

/// <summary>
/// Levels rise with the number, so a comparison such as priority &gt;= High matches both High and
/// Critical. Low is 0 and the default for an unset field.
/// </summary>
public enum xNotificationPriority
{
    Low = 0,
    Medium = 1,
    High = 2,
    Critical = 3
}




/// <summary>Notification type classification</summary>
public enum xNotificationType
{
    /// <summary>System alert - login attempts, security events</summary>
    SystemAlert = 0,
    
    /// <summary>Process information - document updates, data changes</summary>
    ProcessInformation = 1,
    
    /// <summary>Process status change - workflow progression notifications</summary>
    ProcessStatusChange = 2
}
