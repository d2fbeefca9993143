/*
 * Module variable value kinds (Text, File, Indicator, Editor, from 0) and variable origin, System
 * or User, which starts at 1.
 */
using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Module.Basic;



public enum xModuleVariableType
{
    [Display(Name = "رشته")]
    Text = 0,
    [Display(Name = "فایل")]
    File = 1,
    [Display(Name = "اندیکاتور")]
    Indicator = 2,
    [Display(Name = "ادیتور")]
    Editor = 3
}

public enum xVariableType
{
    [Display(Name = "سیستمی")]
    System=1,
    [Display(Name = "کاربر")]
    User=2
}
