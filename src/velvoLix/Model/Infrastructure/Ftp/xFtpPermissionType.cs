using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Infrastructure.Ftp;

/// <summary>
/// نوع مجوز
/// </summary>
public enum xFtpPermissionType
{
    /// <summary>
    /// خواندن
    /// </summary>
    [Display(Name="خواندن")] read=0,
}
