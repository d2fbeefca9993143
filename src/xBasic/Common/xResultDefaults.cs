namespace xBasic.Common;

/// <summary>
/// Values are implicit from 0, so reordering changes stored numbers.
/// </summary>
public enum xResultDefaults
{
    /// <summary>
    /// اعتبار سنجی
    /// </summary>
    Validation,

    /// <summary>
    /// خطا
    /// </summary>
    Error,

    /// <summary>
    /// عدم دسترس
    /// </summary>
    Access,

    /// <summary>
    /// نتیجه مطلوب
    /// </summary>
    Succed,

    /// <summary>
    /// نتیجه وجود ندارد
    /// </summary>
    Nothing
}
