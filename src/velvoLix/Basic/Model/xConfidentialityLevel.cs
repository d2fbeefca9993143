/*
 * Lists five document confidentiality levels with Persian display names; the underlying values
 * follow declaration order, from Normal at 0 to WholeClassified at 4.
 */
using System.ComponentModel.DataAnnotations;
using xBasic.Common;
using xBasic.Encryption;

namespace velvoLix.Basic.Model;

/// <summary>
/// سطوح محرمانگی مدارک
/// </summary>
public enum xConfidentialityLevel
{
    [Display(Name = "عادی")]
    Normal,

    [Display(Name = "محرمانه")]
    Confidential,

    [Display(Name = "فوق محرمانه")]
    TopSecret,

    [Display(Name = "سری")]
    Classified,

    [Display(Name = "فوق سری")]
    WholeClassified
}
