using System.Data;

namespace xBasic.Tools;

public static class xDatabaseTools
{
    /// <summary>
    /// Fills each {column} placeholder of the template with that column's value in the row.
    /// </summary>
    public static string DataRowToString(DataRow row, string template)
    {
        foreach (DataColumn column in row.Table.Columns)
            template = template.Replace("{" + column.ColumnName + "}", row[column]?.ToString(), StringComparison.OrdinalIgnoreCase);
        return template;
    }
}
