/*
 * Builds, runs and exports report queries. GetAccessOfReport loads the report, its enabled actions
 * and columns, and the caller's group permissions. It produces a WHERE fragment, per-action flag
 * columns and SQL parameters, all held in an xReportServiceDataHelper. GetReport takes that
 * helper, builds a SELECT over the report's SqlScript with columns masked by confidentiality
 * level, filters, ordering and paging, runs it, and adds field metadata, per-row tool links and an
 * insert link. GetExcelOf and GetJsonOf call GetReport with the Export type and write the
 * resulting DataTable into a MemoryStream on the same helper, so the helper is the state handed
 * along this chain.
 */
using System.Data;
using xBasic;
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Basic.Model;
using velvoLix.Model.Module.Data;
using velvoLix.Model.Module.Form;
using velvoLix.Service.Module.Basic;
using xLogic.Parser;
using System.Net;
using System.Data.Common;
using velvoLix.Model.Module.Basic;
using velvoLix.Service.Module.Form;
using xBasic.Interface;
using OfficeOpenXml;
using System.Drawing;
using OfficeOpenXml.Style;
using System.Text.Json;
using xLogic.Session;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.IdentityModel.Tokens;
using System.Security.Cryptography;

namespace xLogic.ServiceTools.Module.Report
{
    public static class xReportTool
    {
        /// <summary>
        /// Adds the pair only when the key is absent, so the first value registered under a name
        /// wins and later ones are silently ignored. A null dictionary is created through the ref
        /// argument, so the caller's field (dataHelper.actionParameters) receives the new instance.
        /// </summary>
        public static Dictionary<string, string> AddParameter(String key, string value, ref Dictionary<string, string> parameters)
        {
            if (parameters == null)
            {
                parameters = new Dictionary<string, string>();
            }

            // Parameters are added in this order: permission values, then report or drop-down
            // values, then the caller's parameters in GetReport. Because of this check, a name set
            // by a permission cannot be overridden by the report or by the caller.
            if (parameters.Keys.Contains(key))
            {
                return parameters;
            }
            parameters.Add(key, value);
            return parameters;
        }

        /// <summary>
        /// Returns NotFound when the report id matches nothing. For types other than System and
        /// DropDown it returns Forbidden when no group permission allows the requested type.
        /// Otherwise it returns OK with the helper holding actions, columns, Conditions,
        /// conditionalColumns and actionParameters.
        /// </summary>
        public static xResult GetAccessOfReport(Guid reportId, GetReportType reportType, xContext context, IDateConvertor dateConvertor, Boolean NeedActions = true, HttpContext? httpContext = null)
        {
            var dataHelper = new xReportServiceDataHelper();
            dataHelper.report = new xReportService(context).Where(x => x.Id == reportId).FirstOrDefault(Serilog.Events.LogEventLevel.Verbose);

            if (dataHelper.report == null)
            {
                return new xResult(false, HttpStatusCode.NotFound, "گزارش یافت نشد");
            }

            // Loads both the actions bound to this report and the global actions whose xReportId
            // is null.
            dataHelper.actions = new xReportActionService(context).Where(a => (a.xReportId == null || a.xReportId == reportId) && a.IsEnable).ToList(Serilog.Events.LogEventLevel.Verbose);

            // The inner Any scans the unfiltered list, so a global action survives only if no
            // report-specific action shares its Title. For example, a global "Edit" plus a report
            // "Edit" keeps only the report one, while a lone global "Delete" is kept. The
            // survivors are then sorted by Order.
            dataHelper.actions = dataHelper.actions
                .Where(a =>
                {
                    // همه اکشن‌هایی که برای گزارش نشخصی وجود دارند
                    if (a.xReportId.HasValue)
                        return true;

                    // اگر یک اکشن برای یک گزارش با همین نام وجود داشته باشد این اکشن را نشان نده
                    //در غیر انیصورت حتما جز گزارش‌های عمومی است کسمیسن شویم
                    return !dataHelper.actions.Any(b => b.xReportId.HasValue && a.Title == b.Title);
                })
                .OrderBy(a => a.Order)
                .ToList();

            // These report columns drive column masking and grid fields in GetReport and display
            // titles in the exports.
            dataHelper.columns = new xReportColumnService(context).Where(a => a.xReportId == reportId && a.IsEnable).OrderBy(a => a.Order).ToList(Serilog.Events.LogEventLevel.Verbose);

            // With an empty group set no permission row can match, so any non-System, non-DropDown
            // request ends with Forbidden below.
            HashSet<Guid> gIds = xSession.GetxGroupsId(httpContext);

            Dictionary<string, string> conditionsList = new Dictionary<string, string>();
            HashSet<string> accessedActions = new HashSet<string>();


            // conditions collects the row filters of every matching permission across all groups,
            // joined with OR. isAccessed records whether at least one permission matched at all.
            string conditions = "";
            var isAccessed = false;
            // نمایش گزارش‌های کاربران عادی
            if (reportType != GetReportType.System && reportType != GetReportType.DropDown)
            {
                // Reached only for types other than System and DropDown; those two skip permission
                // checks and receive no action flag columns.
                foreach (var gId in gIds)
                {
                    // A permission counts only if it is enabled, belongs to this group and report,
                    // and has the flag for the requested type. Export needs IsAllowExport,
                    // PageView needs IsAllowViewPage, Parser needs IsAllowUseParser and API needs
                    // IsAllowUseAPI.
                    foreach (var permission in new xReportPermissionService(context).Where(x =>
                        x.xGroupId == gId && x.IsEnable && x.xReportId == reportId &&
                        ((reportType == GetReportType.Export && x.IsAllowExport)
                        || (reportType == GetReportType.PageView && x.IsAllowViewPage)
                        || (reportType == GetReportType.Parser && x.IsAllowUseParser)
                        || (reportType == GetReportType.API && x.IsAllowUseAPI))).ToList(Serilog.Events.LogEventLevel.Verbose))
                    {

                        isAccessed = true;

                        // A permission without a condition contributes (1 = 1), which makes the
                        // whole OR true. For example, group A with "X=1" and group B with none
                        // gives " (X=1)  OR (1 = 1) ", so every row is visible.
                        if ((permission.Conditions ?? "").Trim() != "")
                        {
                            if (conditions != "")
                            {
                                conditions += (" OR (" + permission.Conditions + ") ");
                            }
                            else
                            {
                                conditions += (" (" + permission.Conditions + ") ");
                            }
                        }
                        else
                        {
                            //اگر رکوردی در جدول شرطا‌‌ی دسترسی وجود نداشت به‌ این منظر باشد که دسترسی ندارد باید یک شرط همیشه درست به آن اضافه شود
                            if (conditions != "")
                            {
                                conditions += (" OR (1 = 1) ");
                            }
                            else
                            {
                                conditions += (" (1 = 1) ");
                            }
                        }

                        // Permission values are comma-separated name=value pairs. Each value goes
                        // through xParser.ProcessInput before it is stored as an SQL parameter.
                        if (!permission.ConditionValues.IsNullOrEmpty())
                        {
                            foreach (var item in permission.ConditionValues.Split(','))
                            {
                                var kvp = item.Split("=");
                                AddParameter(kvp[0], xParser.ProcessInput(kvp[1], context, dateConvertor, httpContext, false, true, null, true), ref dataHelper.actionParameters);
                            }
                        }

                        // An action is granted when its Title occurs as a substring of the
                        // permission's ActionLink. A null ActionLink grants nothing.
                        foreach (var action in dataHelper.actions.Where(a => permission.ActionLink?.Contains(a.Title) ?? false))
                        {
                            accessedActions.Add(action.Title);
                            if (action.Type == xReportActionType.Insert)
                            {
                                // When several granted actions are Insert, the last one processed
                                // becomes the insert action.
                                dataHelper.insertAction = action;
                            }
                            if (action.Type == xReportActionType.PrintFormatList)
                            {
                                dataHelper.PrintFormatLists.Add(action);
                            }
                            // Each granted action gets the ORed conditions of every permission
                            // that granted it. This later decides per row whether the action's
                            // button is shown.
                            if (permission.Conditions.IsNullOrEmpty() == false)
                                if (conditionsList.GetValueOrDefault(action.Title) == null)
                                {
                                    conditionsList.Add(action.Title, " (" + permission.Conditions + ")");
                                }
                                else
                                {
                                    conditionsList[action.Title] += (" OR (" + permission.Conditions + ")");
                                }
                            else
                            {
                                //اگر رکوردی در جدول شرطا‌‌ی دسترسی وجود نداشت به‌ این منظر باشد که دسترسی ندارد باید یک شرط همیشه درست به آن اضافه شود

                                if (conditionsList.GetValueOrDefault(action.Title) == null)
                                {
                                    conditionsList.Add(action.Title, " (1 = 1)");
                                }
                                else
                                {
                                    conditionsList[action.Title] += (" OR (1 = 1)");
                                }
                            }
                        }
                    }
                }

                // Adds one select column per action, named "Title-actbtn". It is 0 when the action
                // was not granted and 1 when no condition entry exists. Otherwise it is a CASE
                // over the action's ORed conditions, which GetReport reads per row to decide which
                // tool links to render.
                if (NeedActions)
                {
                    foreach (var action in dataHelper.actions)
                    {
                        if (accessedActions.Contains(action.Title))
                        {
                            if (conditionsList.GetValueOrDefault(action.Title) == null)
                            {
                                dataHelper.conditionalColumns.Add("1 AS [" + action.Title + "-actbtn]");
                            }
                            else
                            {
                                dataHelper.conditionalColumns.Add($"CASE WHEN {conditionsList[action.Title]} THEN 1 ELSE 0 END AS [{action.Title}-actbtn]");
                            }
                        }
                        else
                        {
                            dataHelper.conditionalColumns.Add("0 AS [" + action.Title + "-actbtn]");
                        }
                    }
                }

                // The check runs after all groups are scanned, and a Forbidden result carries no
                // helper.
                if (!isAccessed)
                {
                    return new xResult(false, HttpStatusCode.Forbidden, "هیچ دسترسی تعریف شده‌ای وجود ندارد.");
                }
            }

            // The report-level filter comes from DropDownConditions for DropDown requests and from
            // Conditions for all others. Its value pairs are separated by ';', unlike permission
            // values, which use ','.
            dataHelper.Conditions = "";
            if (reportType == GetReportType.DropDown)
            {
                if (!dataHelper.report.DropDownConditions.IsNullOrEmpty())
                {
                    dataHelper.Conditions = " (" + dataHelper.report.DropDownConditions + ") ";

                    if (!dataHelper.report.DropDownConditionValue.IsNullOrEmpty())
                    {
                        foreach (var item in dataHelper.report.DropDownConditionValue.Split(';'))
                        {
                            var kvp = item.Split("=");
                            AddParameter(kvp[0], xParser.ProcessInput(kvp[1], context, dateConvertor, httpContext, false, true, null, true), ref dataHelper.actionParameters);
                        }
                    }
                }
            }
            else
            {
                if (!dataHelper.report.Conditions.IsNullOrEmpty())
                {
                    dataHelper.Conditions = " (" + dataHelper.report.Conditions + ") ";
                    if (!dataHelper.report.ConditionValues.IsNullOrEmpty())
                    {
                        foreach (var item in dataHelper.report.ConditionValues.Split(';'))
                        {
                            var kvp = item.Split("=");
                            AddParameter(kvp[0], xParser.ProcessInput(kvp[1], context, dateConvertor, httpContext, false, true, null, true), ref dataHelper.actionParameters);
                        }
                    }
                }
            }

            // Permission filters are ANDed onto the report filter, so they can only narrow it. For
            // example, report "Active=1" with permissions "A" and "B" yields " (Active=1)  AND (
            // (A)  OR (B) )".
            if (!conditions.Trim().IsNullOrEmpty())
            {
                if (!conditions.IsNullOrEmpty())
                {
                    dataHelper.Conditions += (dataHelper.Conditions.IsNullOrEmpty() ? "( " + conditions + " )" : " AND ( " + conditions + ")");
                }
                else
                {
                    dataHelper.Conditions += " (" + conditions + ")";
                }
            }

            return new xResult(true, HttpStatusCode.OK, "", dataHelper);
        }


        /// <summary>
        /// pageNum is one-based, and 0 is treated as the first page. pagesize 0 disables paging.
        /// </summary>
        public static xResult GetReport(IDateConvertor dateConvertor, xContext context, Guid reportId, GetReportType reportType, string columns = "", Boolean NeedActions = false, string conditions = "", string orders = "", int pageNum = 0, int pagesize = 0, Dictionary<string, string>? parameters = null, HttpContext? httpContext = null)
        {
            xResult result = GetAccessOfReport(reportId, reportType, context, dateConvertor, NeedActions, httpContext);
            if (result.IsSucced == false) return result;
            var dataHelper = ((xReportServiceDataHelper)result.Data);
            // Caller parameters are processed by xParser.ProcessInput like the others. Through
            // AddParameter they cannot replace names already set from permissions or the report.
            if (parameters != null)
                foreach (var item in parameters)
                {
                    AddParameter(item.Key, xParser.ProcessInput(item.Value, context, dateConvertor, httpContext, false, true, null, true), ref dataHelper.actionParameters);
                }

            // System requests ignore the session and read at WholeClassified; every other type
            // uses the session's level.
            var confidentialityLevel = reportType == GetReportType.System ? xConfidentialityLevel.WholeClassified : xSession.ConfidentialityLevel(httpContext);
            // Without an explicit list, Id and every report column are selected. A column ranked
            // above the user's level is replaced by the literal '****' under the same alias, so
            // the result shape does not change. For example, a restricted Salary column becomes
            // "'****' As [Salary]".
            if (columns.IsNullOrEmpty())
            {
                string queryColumns = "Id, ";
                foreach (var item in dataHelper.columns)
                {
                    queryColumns += ((int)item.ConfidentialityLevel <= (int)confidentialityLevel ? "[" : "'****' As [") + item.Name + "],";
                }

                dataHelper.SqlQuery = $"SELECT {queryColumns.TrimEnd(',')} ";
            }
            else
            {
                // the caller's names are quoted and masked as above; * only where no report column is above the user's level
                string queryColumns = "Id, ";
                // Names are matched to report columns case-insensitively. A name that is not a
                // report column is treated as Normal level.
                foreach (var name in columns.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim().TrimStart('[').TrimEnd(']')))
                {
                    if (name == "*" && dataHelper.columns.All(a => (int)a.ConfidentialityLevel <= (int)confidentialityLevel))
                        queryColumns += "*,";
                    else
                        queryColumns += ((int)(dataHelper.columns.FirstOrDefault(a => a.Name.Equals(name, StringComparison.OrdinalIgnoreCase))?.ConfidentialityLevel ?? xConfidentialityLevel.Normal) <= (int)confidentialityLevel ? "[" : "'****' As [") + name.Replace("]", "]]") + "],";
                }

                dataHelper.SqlQuery = $"SELECT {queryColumns.TrimEnd(',')} ";
            }

            // The action flag columns from GetAccessOfReport come after the chosen columns.
            if (dataHelper.conditionalColumns.Count > 0)
            {
                foreach (var item in dataHelper.conditionalColumns)
                {
                    dataHelper.SqlQuery += ", " + item;
                }
            }


            // The report's SqlScript is placed after FROM exactly as stored.
            dataHelper.SqlQuery += $" FROM {dataHelper.report.SqlScript} ";

            // Caller conditions are ANDed with the access conditions when those exist; otherwise
            // they become the only filter.
            if (!conditions.Trim().IsNullOrEmpty())
            {
                if (!dataHelper.Conditions.IsNullOrEmpty())
                {
                    dataHelper.Conditions += (dataHelper.Conditions.IsNullOrEmpty() ? " (" + conditions + ")" : " AND (" + conditions + ") ");
                }
                else
                {
                    dataHelper.Conditions += " (" + conditions + ") ";
                }
            }

            dataHelper.SqlQuery += dataHelper.Conditions.IsNullOrEmpty() ? "" : " WHERE " + dataHelper.Conditions;

            // Ordering precedence is the caller's orders, then the report's Orders, then CreatedOn
            // descending. The last applies only when paging, because OFFSET/FETCH in SQL Server
            // requires an ORDER BY.
            if (orders.Trim() != "")
            {
                dataHelper.SqlQuery += " ORDER BY " + orders;
            }
            else if ((dataHelper.report.Orders?.Trim() ?? "") != "")
            {
                dataHelper.SqlQuery += " ORDER BY " + dataHelper.report.Orders;
            }
            else if (pagesize != 0)
            {
                dataHelper.SqlQuery += " ORDER BY [CreatedOn] desc";
            }

            if (pagesize != 0)
            {
                // For example, pageNum 3 with pagesize 20 gives OFFSET 40 ROWS FETCH NEXT 20 ROWS
                // ONLY, and pageNum 0 or 1 gives OFFSET 0.
                dataHelper.SqlQuery += $" OFFSET {(pageNum == 0 ? 0 : (pageNum - 1) * pagesize)} ROWS FETCH NEXT {pagesize} ROWS ONLY";
            }

            // The query runs with every collected parameter. On failure the SelectSql result is
            // returned unchanged, so the caller sees its error.
            var xResultTable = xDynamicFormService.SelectSql(context, dataHelper.SqlQuery, dataHelper.actionParameters, Serilog.Events.LogEventLevel.Verbose);
            dataHelper.dataTable = xResultTable.IsSucced ? (DataTable)xResultTable.Data : null;
            if (dataHelper.dataTable == null)
                return xResultTable;
            // Id never gets a field entry. Fields come from the report columns with their filter,
            // search and sort flags, or from the caller's names with all three flags off.
            if (columns.IsNullOrEmpty())
            {
                foreach (var col in dataHelper.columns)
                {
                    dataHelper.fields.Add(new xField()
                    {
                        Title = col.Title,
                        Name = col.Name,
                        IsEnable = true,
                        IsFilterable = col.IsFilterable,
                        IsSearchable = col.IsSearchable,
                        IsShowInGrid = true,
                        IsSortable = col.IsSortable
                    });
                }
            }
            else
            {
                foreach (var col in columns.Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    var colName = col.TrimStart('[').TrimEnd(']');
                    dataHelper.fields.Add(new xField()
                    {
                        Title = colName,
                        Name = colName,
                        IsEnable = true,
                        IsFilterable = false,
                        IsSearchable = false,
                        IsShowInGrid = true,
                        IsSortable = false
                    });
                }
            }

            if (NeedActions)
            {
                // The Tools column is added to the returned DataTable itself, and each row's links
                // are concatenated into it.
                dataHelper.dataTable.Columns.Add("Tools", typeof(string));
                dataHelper.fields.Add(new xField()
                {
                    Name = "Tools",
                    Title = "عملیات",
                    IsFilterable = false,
                    IsSearchable = false,
                    IsSortable = false
                });
                foreach (DataRow row in dataHelper.dataTable.Rows)
                {
                    foreach (var action in dataHelper.actions)
                    {
                        // Insert, DoSelf and PrintFormatList actions never appear per row. Other
                        // actions show when there is no flag column for them, as for System
                        // requests, or when the row's flag is 1.
                        if (action.Type != xReportActionType.Insert
                            && action.Type != xReportActionType.DoSelf
                            && action.Type != xReportActionType.PrintFormatList
                            && (!row.Table.Columns.Contains(action.Title + "-actbtn") || row[action.Title + "-actbtn"].ToString() == "1"))
                        {
                            // {thisformid} and {thisreportid} are substituted first. The link is
                            // then run through xParser with the System flag, and the result is
                            // passed with the row to xDatabaseTools.DataRowToString.
                            row["Tools"] += xBasic.Tools.xDatabaseTools.DataRowToString(row, xParser.ProcessInput(action.ActionLink.Replace("{thisformid}", dataHelper.report.xFormId.ToString()).Replace("{thisreportid}", dataHelper.report.Id.ToString()), context, dateConvertor, httpContext, (reportType == GetReportType.System ? true : false), false, null, true));
                        }
                    }
                }

                if (dataHelper.insertAction != null)
                {
                    // The insert link is built only when the session grants insert access to the
                    // report's form.
                    var canInsert = xSession.GetCoversAccessInsertForm(dataHelper.report.xFormId, null, httpContext, context).Count > 0;

                    if (canInsert)
                    {
                        dataHelper.insertLink = $"/jupyter/form/create?fid={dataHelper.report.xFormId}";
                        var linkAdder = xParser.ProcessInput(dataHelper.insertAction.ActionLink?.Replace("{thisformid}", dataHelper.report.xFormId.ToString()).Replace("{thisreportid}", dataHelper.report.Id.ToString()) ?? "", context, dateConvertor, httpContext, (reportType == GetReportType.System ? true : false), false, null, true);
                        // The processed ActionLink of the insert action is appended as extra
                        // query-string text after "&". If it is empty, nothing is appended.
                        dataHelper.insertLink += !linkAdder.IsNullOrEmpty() ? "&" + linkAdder : "";
                    }
                }
            }

            return new xResult(true, HttpStatusCode.OK, "", dataHelper);
        }

        /// <summary>
        /// offset is passed to GetReport as pageNum, so it is a page number, not a row count.
        /// </summary>
        public static xResult GetExcelOf(IDateConvertor dateConvertor, xContext context, Guid reportId, string columns = "", string conditions = "", string orders = "", int offset = 0, int pagesize = 0, Dictionary<string, string>? parameters = null, HttpContext? httpContext = null)
        {

            xResult result = GetReport(dateConvertor, context, reportId, GetReportType.Export, columns: columns, conditions: conditions, orders: orders, pageNum: offset, pagesize: pagesize, parameters: parameters, httpContext: httpContext);
            if (result.IsSucced)
            {
                var dataHelper = ((xReportServiceDataHelper)result.Data);
                // EPPlus requires a license context before a package is created.
                ExcelPackage.LicenseContext = LicenseContext.Commercial;
                using (ExcelPackage excel = new ExcelPackage())
                {
                    var worksheet = excel.Workbook.Worksheets.Add(dataHelper.report.Title);
                    // The columns of the helper's DataTable are renamed in place to their
                    // DisplayTitle, and Id gets a fixed header. The caller's helper therefore
                    // carries the renamed table.
                    foreach (DataColumn item in dataHelper.dataTable.Columns)
                    {
                        if (item.ColumnName == "Id")
                        {
                            item.ColumnName = "شناسه";
                        }
                        else
                        {
                            item.ColumnName = dataHelper.columns.Where(a => a.Name == item.ColumnName).FirstOrDefault()?.DisplayTitle ?? item.ColumnName;
                        }
                    }

                    // Row 1 holds the headers and data starts at row 2.
                    worksheet.Cells["A1"].LoadFromDataTable(dataHelper.dataTable, true);

                    worksheet.Cells.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                    worksheet.Cells.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                    // This later Center setting overrides the Right alignment set two lines above.
                    worksheet.Cells.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                    worksheet.DefaultRowHeight = 20;
                    // Rows 2, 4, 6 and so on, which are the first, third and fifth data rows, get
                    // a solid light gray fill.
                    for (int i = 2; i <= worksheet.Dimension.End.Row; i += 2)
                    {
                        worksheet.Cells[i, 1, i, worksheet.Dimension.End.Column].Style.Fill.PatternType = ExcelFillStyle.Solid;
                        worksheet.Cells[i, 1, i, worksheet.Dimension.End.Column].Style.Fill.BackgroundColor.SetColor(Color.LightGray);
                    }

                    worksheet.Cells[worksheet.Dimension.Address].AutoFilter = true;
                    // Columns 2 through the second-to-last are sized to the longest cell text,
                    // clamped to between 10 and 50. For example, a longest text of 73 characters
                    // gives width 50, and one of 4 gives width 10.
                    for (var index = 2; index <= worksheet.Dimension.End.Column - 1; index++)
                    {
                        // AutoFit's text measurer cannot load with the EPPlus packages served here, so each column is fitted to its longest text.
                        worksheet.Column(index).Width = Math.Clamp(Enumerable.Range(1, worksheet.Dimension.End.Row).Max(row => worksheet.Cells[row, index].Text.Length), 10, 50);
                    }

                    // The sheet reads right to left, and freezing at (2, 1) keeps the header row
                    // in view while scrolling.
                    worksheet.View.RightToLeft = true;
                    worksheet.View.FreezePanes(2, 1);

                    worksheet.Cells["1:1"].Style.Font.Name = "Tahoma";
                    worksheet.Cells["1:1"].Style.Font.Size = 10;
                    worksheet.Cells["1:1"].Style.Font.Bold = true;
                    worksheet.Cells.Style.Font.Name = "Tahoma";
                    worksheet.Cells.Style.Font.Size = 10;

                    // The stream is rewound so the consumer reads it from the start. It is not
                    // disposed here; it outlives the package on the helper.
                    var the_stream = new MemoryStream();
                    excel.SaveAs(the_stream);
                    the_stream.Position = 0;
                    dataHelper.stream = the_stream;

                    return new xResult(true, HttpStatusCode.OK, "", dataHelper);
                }
            }
            return result;
        }

        /// <summary>
        /// Runs the same Export query as GetExcelOf and writes the rows as an indented UTF-8 JSON
        /// array of objects keyed by display titles.
        /// </summary>
        public static xResult GetJsonOf(IDateConvertor dateConvertor, xContext context, Guid reportId, string columns = "", string conditions = "", string orders = "", int offset = 0, int pagesize = 0, Dictionary<string, string>? parameters = null, HttpContext? httpContext = null)
        {

            xResult result = GetReport(dateConvertor, context, reportId, GetReportType.Export, columns: columns, conditions: conditions, orders: orders, pageNum: offset, pagesize: pagesize, parameters: parameters, httpContext: httpContext);
            if (result.IsSucced)
            {
                var dataHelper = ((xReportServiceDataHelper)result.Data);
                // The renaming happens before the dictionaries are built, so JSON keys use the
                // display titles rather than the raw column names.
                foreach (DataColumn item in dataHelper.dataTable.Columns)
                {
                    if (item.ColumnName == "Id")
                    {
                        item.ColumnName = "شناسه";
                    }
                    else
                    {
                        item.ColumnName = dataHelper.columns.Where(a => a.Name == item.ColumnName).FirstOrDefault()?.DisplayTitle ?? item.ColumnName;
                    }
                }
                // تبدیل DataTable به IEnumerable<Dictionary<string, object>>
                var convertedData = dataHelper.dataTable.Rows
                    .OfType<DataRow>()
                    .Select(row => dataHelper
                        .dataTable
                        .Columns
                        .OfType<DataColumn>()
                        .ToDictionary(col => col.ColumnName, c => row[c]));

                // سریالایز کردن به JSON
                var stream = new MemoryStream();

                // The row projection is lazy and is enumerated here, during serialization, using
                // the renamed columns.
                stream.Write(JsonSerializer.SerializeToUtf8Bytes(convertedData, new JsonSerializerOptions
                {
                    WriteIndented = true
                }));

                stream.Position = 0;
                dataHelper.stream = stream;

                return new xResult(true, HttpStatusCode.OK, "", dataHelper);
            }
            return result;
        }
    }
}
