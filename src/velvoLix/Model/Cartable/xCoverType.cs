/*
 * Classifies a cover as Personnal (0) or Organizational (1), each with a display label.
 */
using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Cartable;

public enum xCoverType
{
    [Display(Name = "شخصی")]
    Personnal=0,
    [Display(Name = "سازمانی")]
    Organizational=1
}
