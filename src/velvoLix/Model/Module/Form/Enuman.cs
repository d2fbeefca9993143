/*
 * Enums that describe dynamic forms: form kind, field and box column widths, text direction, field
 * data types, field position, import job states and the return target. Most members carry a
 * Display label, and the width enums also a Display Order that sets list order apart from the
 * stored number. Numbers are explicit and often gapped, so a member's number, not its place in the
 * list, is what it converts to; renumbering changes what existing ints mean, while adding a member
 * at a free number does not.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace velvoLix.Model.Module.Form;

/// <summary>
/// Mis-type forms use 10 to 14, with 13 unused; Table is 15 and BPMN, the process-flow form, is 20.
/// </summary>
public enum xFormType
{
    [Display(Name = "اطلاعاتی ساده")]Mis = 10,
    [Display(Name = "اطلاعات کاربران")]xPeopleMis = 11,
    [Display(Name = "اطلاعات جایگاه سازمانی")]xOrgPostMis = 12,
    [Display(Name = "جزئیات اطلاعات")]Details = 14,
    [Display(Name = "جدول")]Table = 15,
    [Display(Name = "گردش فرآیند")]BPMN = 20
}



/// <summary>
/// Current widths are Bootstrap grid spans coded as 100 plus the span, so Col4_BootStrap is 104,
/// and 104 - 100 = 4 of 12 columns, a third of the row.
/// </summary>
public enum xFieldColumnWidth
{
    [Display(Name = "1 - یک دوازدهم ستونه", Order = 1)]Col1_BootStrap = 101,
    [Display(Name = "2 - دو دوازدهم ستونه", Order = 2)]Col2_BootStrap = 102,
    [Display(Name = "3 - سه دوازدهم ستونه", Order = 3)]Col3_BootStrap = 103,
    [Display(Name = "4 - چهار دوازدهم ستونه", Order = 4)]Col4_BootStrap = 104,
    [Display(Name = "5 - پنج دوازدهم ستونه", Order = 5)]Col5_BootStrap = 105,
    [Display(Name = "6 - شش دوازدهم ستونه", Order = 6)]Col6_BootStrap = 106,
    [Display(Name = "7 - هفت دوازدهم ستونه", Order = 7)]Col7_BootStrap = 107,
    [Display(Name = "8 - هشت دوازدهم ستونه", Order = 8)]Col8_BootStrap = 108,
    [Display(Name = "9 - نه دوازدهم ستونه", Order = 9)]Col9_BootStrap = 109,
    [Display(Name = "10 - ده دوازدهم ستونه", Order = 10)]Col10_BootStrap = 110,
    [Display(Name = "11 - یازده دوازدهم ستونه", Order = 11)]Col11_BootStrap = 111,
    [Display(Name = "12 - دوازده دوازدهم ستونه", Order = 12)]Col12_BootStrap = 112,
    /// <summary>
    /// Hide is 99, outside 101-112, but its Order 0 puts it first when members are sorted by
    /// Display Order.
    /// </summary>
    [Display(Name = "0 - مخفی", Order = 0)]Hide = 99,
    /// <summary>
    /// Quarter-based widths numbered 1-4 and 10-30 are labelled out of service and get Order 13-19,
    /// so a sort by Order lists them after Hide and all twelve Bootstrap spans.
    /// </summary>
    [Display(Name = "یک چهارم ستونه (خارج از سرویس)", Order = 13)]Col1expired = 1,
    [Display(Name = "دو چهارم ستونه (خارج از سرویس)", Order = 14)]Col2expired = 2,
    [Display(Name = "سه چهارم ستونه (خارج از سرویس)", Order = 15)]Col3expired = 3,
    [Display(Name = "چهار چهارم ستونه (خارج از سرویس)", Order = 16)]Col4expired = 4,
    [Display(Name = "یک چهارم ستونه تمام عرض (خارج از سرویس)", Order = 17)]Col1Fexpired = 10,
    [Display(Name = "دو چهارم ستونه تمام عرض (خارج از سرویس)", Order = 18)]Col2Fexpired = 20,
    [Display(Name = "سه چهارم ستونه تمام عرض (خارج از سرویس)", Order = 19)]Col3Fexpired = 30
}




/// <summary>
/// Text direction: rtl is 1 and ltr 2, so 0 matches no member and an unset value has no name.
/// </summary>
public enum xFieldAlign
{
    [Display(Name = "راست به چپ")] rtl = 1,
    [Display(Name = "چپ به راست")] ltr = 2
}

/// <summary>
/// Numbers do not follow display order. MDate is 22 beside SDate (6), and Info is 35 beside
/// Description (14). 31, 33, 34 and 45 upward are still free for new types.
/// </summary>
public enum xFieldDataType
{
    /// <summary>
    /// Guid is 0, so an unset xFieldDataType is Guid rather than Text.
    /// </summary>
    [Display(Name = "GUID/UUID")]Guid = 0,
    [Display(Name = "رشته")]Text = 1,
    [Display(Name = "متن")]Textarea = 2,
    [Display(Name = "متن قالب دار")]Html = 3,
    [Display(Name = "عدد")]Int = 4,
    [Display(Name = "عدد اعشاری")]Decimal = 5,
    [Display(Name = "تاریخ شمسی")]SDate = 6,
    [Display(Name = "تاریخ میلادی")]
    MDate = 22,
    [Display(Name = "ساعت")] Time = 7,
    [Display(Name = "منطقی")]Bool = 8,
    [Display(Name = "فایل")]File = 9,
    /// <summary>
    /// xPeople, xOrgPost and xOrgUnit (10-12), along with Org and the list types 36-44, are
    /// labelled as choices among the system's own records.
    /// </summary>
    [Display(Name = "کاربران سامانه")] xPeople = 10,
    [Display(Name = "جایگاه‌های سازمانی سامانه")] xOrgPost = 11,
    [Display(Name = "واحدهای سازمانی سامانه")] xOrgUnit = 12,
    [Display(Name = "لیست بازشو")]List = 13,
    [Display(Name = "توضیحات")]Description = 14,
    [Display(Name = "راهنما")]
    Info = 35,
    [Display(Name = "جداکننده")]Seperator = 15,
    [Display(Name = "تلفن")]Phone = 16,
    [Display(Name = "موبایل")]
    Mobile = 23,
    [Display(Name = "ایمیل")]Email = 17,
    [Display(Name = "لینک وب‌سایت")]
    Url = 24,
    [Display(Name = "کد ملی")]NationalId = 18,
    [Display(Name = "کد پستی")]PostalCode = 19,
    /// <summary>
    /// Parent and Report are single relations, to a form and to a report; Child, with the only
    /// Display Order here (999), is the multi relation.
    /// </summary>
    [Display(Name = "رابطه‌ی تکی (فرم)")]Parent = 20,
    [Display(Name = "رابطه‌ی چندتایی", Order = 999)] Child = 21,
    [Display(Name = "رابطه تکی (گزارش)")]
    Report = 25,
    [Display(Name = "جدول")]
    Table = 26,
    [Display(Name = "مدت")]
    Duration = 27,
    [Display(Name = "ادیتور")]
    Editor = 28,
    [Display(Name = "پول")]Currency = 29,
    [Display(Name = "کارت بانکی")]BankCard = 30,
    [Display(Name = "پارسر")]Parser = 32,
    [Display(Name = "نمونه‌گیر اندیکاتور")]Indicator = 40,
    [Display(Name = "سازمان‌های سامانه")]Org = 36,
    [Display(Name = "اندیکاتورهای سامانه")]IndicatorList = 37,
    [Display(Name = "محصولات سامانه")]Product =38,
    [Display(Name = "ایکن")]Icon=39,
    [Display(Name = "وب‌سایت‌های سامانه")]Website=41,
    [Display(Name = "درگاه‌های پرداخت سامانه")]Gateways=42,
    [Display(Name = "قالب‌های چاپی سامانه")]PrintFormat=43,
    [Display(Name = "کارپوشه‌های سامانه")]xCover=44
}

/// <summary>
/// Same members, numbers and Orders as xFieldColumnWidth; an explicit cast between the two keeps
/// the number, so 106 stays Col6_BootStrap only while both lists are changed together.
/// </summary>
public enum xBoxColumnWidth
{
    [Display(Name = "1 - یک دوازدهم ستونه", Order = 1)]Col1_BootStrap = 101,
    [Display(Name = "2 - دو دوازدهم ستونه", Order = 2)]Col2_BootStrap = 102,
    [Display(Name = "3 - سه دوازدهم ستونه", Order = 3)]Col3_BootStrap = 103,
    [Display(Name = "4 - چهار دوازدهم ستونه", Order = 4)]Col4_BootStrap = 104,
    [Display(Name = "5 - پنج دوازدهم ستونه", Order = 5)]Col5_BootStrap = 105,
    [Display(Name = "6 - شش دوازدهم ستونه", Order = 6)]Col6_BootStrap = 106,
    [Display(Name = "7 - هفت دوازدهم ستونه", Order = 7)]Col7_BootStrap = 107,
    [Display(Name = "8 - هشت دوازدهم ستونه", Order = 8)]Col8_BootStrap = 108,
    [Display(Name = "9 - نه دوازدهم ستونه", Order = 9)]Col9_BootStrap = 109,
    [Display(Name = "10 - ده دوازدهم ستونه", Order = 10)]Col10_BootStrap = 110,
    [Display(Name = "11 - یازده دوازدهم ستونه", Order = 11)]Col11_BootStrap = 111,
    [Display(Name = "12 - دوازده دوازدهم ستونه", Order = 12)]Col12_BootStrap = 112,
    [Display(Name = "0 - مخفی", Order = 0)]Hide = 99,
    [Display(Name = "یک چهارم ستونه (خارج از سرویس)", Order = 13)]Col1expired = 1,
    [Display(Name = "دو چهارم ستونه (خارج از سرویس)", Order = 14)]Col2expired = 2,
    [Display(Name = "سه چهارم ستونه (خارج از سرویس)", Order = 15)]Col3expired = 3,
    [Display(Name = "چهار چهارم ستونه (خارج از سرویس)", Order = 16)]Col4expired = 4,
    [Display(Name = "یک چهارم ستونه تمام عرض (خارج از سرویس)", Order = 17)]Col1Fexpired = 10,
    [Display(Name = "دو چهارم ستونه تمام عرض (خارج از سرویس)", Order = 18)]Col2Fexpired = 20,
    [Display(Name = "سه چهارم ستونه تمام عرض (خارج از سرویس)", Order = 19)]Col3Fexpired = 30
}

/// <summary>
/// Start is 0, so an unset position is Start.
/// </summary>
public enum xFieldPosition
{
    [Display(Name = "ابتدا")]Start = 0,
    [Display(Name = "وسط چین")]Center = 1,
    [Display(Name = "انتها")]End = 2
}

/// <summary>
/// Positive values 1-3 are the forward steps ReadyToImport, Importing and Completed, 0 is Draft,
/// and -1 to -3 are cancellation and the two failures; a test of value &gt; 0 picks out queued,
/// running or done files.
/// </summary>
public enum ImportState
{
    /// <summary>
    ///     ایمپورت شده و تمامی داده‌ها درست وارد سیستم شده‌اند.
    /// </summary>
    [Display(Name = "با موفقیت تمام داده‌ها ایمپورت شد")] Completed = 3,

    /// <summary>
    ///     این فایل ایمپورت آماده شده تا بوسیله سرویس‌ها پردازش و وارد سیستم شود.
    /// </summary>
    [Display(Name = "در حال ایپورت")] Importing = 2,

    /// <summary>
    ///     این فایل ایمپورت در صف پردازش و ایمپورت وارد سیستم قرار دارد.
    /// </summary>
    [Display(Name = "در صف ایمپورت")] ReadyToImport = 1,

    /// <summary>
    ///     واحد پردازش تغییر وضعیت ایمپورت را به پیش نویس داده و منتظر ارجاع به سرویس پردازشی است.
    /// </summary>
    [Display(Name = "پیش‌نویس")] Draft = 0,

    /// <summary>
    ///     فایل غیر فعال شده و در فرآیند پردازش و ایمپورت وارد سیستم شرکت ندارد.
    /// </summary>
    [Display(Name = "لغو شده")] Canceled = -1,

    /// <summary>
    ///     این فایل اکسل قابل ایمپورت در سیستم موفق به تطبیق ساختاری با قالب انتخابی در تنظیمات نشد.
    /// </summary>
    [Display(Name = "فایل یا تنظیمات فرمت درستی نداشت")] FailedCanRetry = -2,

    /// <summary>
    ///     در بین داده های داخل فایل اکسل ارسالی، داده هایی موجود هستند که در زمان ایمپورت خطایی همراه داشتند.
    /// </summary>
    [Display(Name = "فایل فرمت درستی داشت ولی سطرهایی با خطا مواجه شدند")] FailedCantRetry = -3
}



/// <summary>
/// Fixed targets are 10, 20 and 30; Other (99) is labelled a custom link.
/// </summary>
public enum ReturnType
{
    [Display(Name = "صفحه قبل")]PreviousPage = 10,
    [Display(Name = "لیست فرم")]ReportPage = 20,
    [Display(Name = "صفحه نخست")]HomePage = 30,
    [Display(Name = "لینک دلخواه")]Other = 99
}
