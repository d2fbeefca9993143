/*
 * Plain transfer object holding the settings of one table column, with lower-case property names
 * for the page.
 */
using velvoLix.Model.Module.Form;

namespace velvoLix.ModelView;

/// <summary>
/// One column of a table (sub-form) field, as xFieldTool.GetTableColumns hands it to the page.
/// </summary>
public class FieldInTabModelView
{
    public Guid id { get; set; }
    public string title { get; set; } = "";
    public string name { get; set; } = "";
    public string description { get; set; } = "";
    public int order { get; set; }
    /// <summary>
    /// A two-level map from Guid to Guid to string, null when the column has no list items.
    /// </summary>
    public Dictionary<Guid, Dictionary<Guid, string>>? listItems { get; set; }
    public xFieldColumnWidth xFieldColumnWidth { get; set; }
    public xBoxColumnWidth? xBoxColumnWidth { get; set; }
    public xFieldPosition? xFieldPosition { get; set; }
    public xFieldAlign? xFieldAlign { get; set; }
    public xFieldDataType dataType { get; set; }
    public string inValidFeedback { get; set; } = "";
    public bool isMultipleSelect { get; set; }
    public bool isShowInGrid { get; set; }
    /// <summary>
    /// The @ escapes the keyword, so the property is named readonly.
    /// </summary>
    public bool @readonly { get; set; }
    public bool isRequired { get; set; }
    /// <summary>
    /// Nullable: null means no file size limit is stored.
    /// </summary>
    public long? maxFileSize { get; set; }
    public string validFeedback { get; set; } = "";
    public string validation { get; set; } = "";
    public string? fileType { get; set; }
    public string displayFormat { get; set; } = "";
}
