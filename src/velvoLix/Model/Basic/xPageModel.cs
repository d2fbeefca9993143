/*
 * Adds an optional link to another record, plus free-text strings for columns, a condition and
 * that condition's value.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace velvoLix.Model.Basic;

public class xPageModel: xModel
{
    /// <summary>
    /// Nullable, so a record may have no linked model.
    /// </summary>
    [Display(Name = "مدل داده")]
    [ForeignKey("xModel")]
    public Guid? xModelId { get; set; }

    [Display(Name = "Columns")]
    public string? ModelColumns { get; set; }

    [Display(Name = "Condition")]
    public string? ModelCondition { get; set; }

    [Display(Name = "ConditionValue")]
    public string? ModelConditionValue { get; set; }
}
