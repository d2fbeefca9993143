using velvoLix.Model.Basic;

namespace xLogic.ServiceTools.Common;

public static class xPageModelTool
{
    /// <summary>
    /// Parser text that loads the page's data model: one row of the report xModelId, with the columns
    /// ModelColumns (space separated) and the condition ModelCondition, whose parameters come from
    /// ModelConditionValue ("key=value;key=value", a value may hold parser functions). The page reads it
    /// with xGetModel(model, column). A page without a model gets "".
    /// </summary>
    public static string GetPageSetModel(this xPageModel page)
    {
        if (page.xModelId == null)
            return "";

        string parameters = "";
        foreach (var item in (page.ModelConditionValue ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
        {
            var kvp = item.Split('=', 2);
            parameters += $", \"{kvp[0].Trim()}\", {(kvp.Length > 1 ? kvp[1].Trim() : "")}";
        }

        return $"xSetModel(model, {page.xModelId}, \"{page.ModelColumns?.Replace("\"", "\\\"")}\", false, \"{page.ModelCondition?.Replace("\"", "\\\"")}\"{parameters})";
    }
}
