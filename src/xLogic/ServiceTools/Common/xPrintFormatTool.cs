/*
 * Fills a Stimulsoft report with data and variables, then renders it. The filter supplies one
 * parameter. That parameter is used both to filter the single report data source and to substitute
 * placeholders in report variables before they go through the expression parser. A report with
 * exactly one data source is treated as bound to a stored report whose id is that source's
 * name-in-source.
 */
using System.Data;
using System.Net;
using Stimulsoft.Report;
using StiDataColumn = Stimulsoft.Report.Dictionary.StiDataColumn;
using xBasic.Common;
using xBasic.Date;
using velvoLix.Basic;
using velvoLix.Model.Common;
using xLogic.ServiceTools.Module.Report;
using Microsoft.AspNetCore.Http;

namespace xLogic.ServiceTools.Common;

public static class xPrintFormatTool
{
    public static xResult RegData(this StiReport report, string filter, xContext _context, HttpContext httpContext, GetReportType reportType)
    {
        // Only the first ','-separated item is read: "Code:5" gives Code=5, and a bare "5" gives
        // Id=5. A null filter yields an empty map.
        Dictionary<string, string>? parameters = filter?.Split(',').Take(1)
            .ToDictionary(
                a => a.Split(':').Count() == 1 ? "Id" : a.Split(':')[0],
                a => a.Split(':').Count() == 1 ? a.Split(':')[0] : a.Split(':')[1]);
        if (parameters is null) parameters = new Dictionary<string, string>();

        if (report.DataSources.Count == 1)
        {
            // Guid.Parse throws if the name-in-source is not a GUID. The requested columns are the
            // data source's own column names.
            var xReportID = Guid.Parse(report.DataSources[0].GetNameInSource());
            var columns = string.Join(',', report.DataSources[0].Columns.ToList().Select(a => a.NameInSource));
            var filter_str = "";
            if (parameters.Count > 0)
            {
                filter_str = $"Id = @{(parameters.First()).Key}";
            }
            var result =
                xReportTool.GetReport(new ShamsiDateConvertor(), _context, xReportID, reportType,
                columns, false, filter_str, "", 1, 1,parameters, httpContext);
            // Failure, missing data or zero rows all return Forbidden, so a single-source report
            // is not rendered without a matching row.
            if (!result.IsSucced || result.Data is null || ((xReportServiceDataHelper)result.Data).dataTable.Rows.Count == 0)
                return new xResult()
                {
                    IsSucced = false,
                    StatusCode = HttpStatusCode.Forbidden,
                    Description = "شما دسترسی به این اطلاعات ندارید.",
                    Data = null
                };
            report.RegData(report.DataSources[0].Name, ((xReportServiceDataHelper)result.Data).dataTable);
        }

        //----------trans var--------
        var dict = new Dictionary<string,string>();
        // Each variable's {name} placeholders are replaced with parameter values before parsing.
        // The parsed text is then written to the report, to the variable's object value and to its
        // text value.
        foreach (var variable in report.Dictionary.Variables.ToList())
        {
            var value = variable.Value;
            foreach (var pair in parameters)
            {
                value = value.Replace("{" + pair.Key + "}", pair.Value);
            }
            var data = Parser.xParser.ProcessInput(value,_context,new ShamsiDateConvertor(),httpContext,
                isSystem:reportType == GetReportType.System,isSaveChange:false);
            report[variable.Name] = data;
            variable.ValueObject = data;
            variable.Value = data;
            dict.Add(variable.Name, data);
        }
        // Rendering comes last, so it uses the registered table and the final variable values.
        report.Render();
        return new xResult(xResultDefaults.Succed);
    }
}
