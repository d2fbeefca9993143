using System.Data;
using Newtonsoft.Json;
using xBasic.Interface;
using velvoLix.Basic;
using velvoLix.Model.Module.Form;

namespace xLogic.ServiceTools;

public static class xModelTools
{
    /// <summary>
    /// The report data as the JSON object that datatable_load_data takes: the form id, the insert link,
    /// the columns (name, title, searchable, orderable), the filters (filterable columns with their
    /// distinct values) and the rows (column name → text; dates through the date convertor).
    /// </summary>
    public static string _convertToDataTable(xContext context, DataTable dataTable, List<xField> fields, List<xField> filterableFields, string insertLink, IDateConvertor dateConvertor, string formId)
    {
        string ToText(object value) => value is DateTime date ? dateConvertor.ToText(date) : value == DBNull.Value ? "" : value.ToString() ?? "";

        var rows = dataTable.Rows.Cast<DataRow>()
            .Select(row => fields.Where(a => dataTable.Columns.Contains(a.Name)).ToDictionary(a => a.Name, a => ToText(row[a.Name])))
            .ToList();

        return JsonConvert.SerializeObject(new
        {
            formId,
            insertLink,
            columns = fields.Select(a => new { data = a.Name, title = a.Title, searchable = a.IsSearchable, orderable = a.IsSortable }),
            filters = filterableFields.Select(a => new { name = a.Name, title = a.Title, values = rows.Select(r => r.GetValueOrDefault(a.Name, "")).Distinct() }),
            data = rows
        });
    }
}
