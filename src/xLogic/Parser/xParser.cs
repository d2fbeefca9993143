/*
 * Expands a text template language used by pages, forms and processes. ToHtml fills bracket
 * placeholders of a page and its master page. The form-aware ProcessInput replaces ${field.path}
 * references with values loaded from form entries and reports. The plain ProcessInput then
 * evaluates x-prefixed calls such as xIf(...) from the innermost outward. Each matched call is
 * split by GetArguments, dispatched by name in ProcessFunction, and its text replaced by the
 * returned string, so results feed the enclosing call. One variable store lives for one evaluation
 * pass and is shared among the set and get functions, while writing functions pass isSaveChange
 * and transaction on to the services.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.IdentityModel.Tokens;
using xBasic.Collection;
using xBasic.Common;
using xBasic.Date;
using xBasic.Encryption;
using xBasic.Interface;
using xBasic.Tools;
using velvoLix;
using velvoLix.Basic;
using velvoLix.Model;
using velvoLix.Model.Basic;
using velvoLix.Model.Cartable;
using velvoLix.Model.Common;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Module.Data;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Module.Form;
using velvoLix.Model.Module.Menu;
using velvoLix.Model.Portal;
using velvoLix.Model.Security;
using velvoLix.Service.Cartable;
using velvoLix.Service.Common;
using velvoLix.Service.Infrastructure.Group;
using velvoLix.Service.Infrastructure.Org;
using velvoLix.Service.Module.Basic;
using velvoLix.Service.Module.Flow;
using velvoLix.Service.Module.Form;
using velvoLix.Service.Portal;
using xLogic.ServiceTools;
using xLogic.ServiceTools.Common;
using xLogic.ServiceTools.Module.Report;
using xLogic.Session;

namespace xLogic.Parser
{
    public static partial class xParser
    {
        private static xParserLogType logType;

        #region Components
        /// <summary>
        /// Splits the text between a call's parentheses at commas outside double quotes and trims
        /// each piece. Quote marks toggle the quoted state and are dropped. A backslash before a
        /// quote is dropped while the quote is kept as text. Newlines outside quotes are removed.
        /// Brackets and braces give no grouping, so only quotes keep a comma inside one argument.
        /// Example: a, "b,c", d\"e gives [a] [b,c] [d"e]. An empty input still yields one empty
        /// argument, so a call like xSum() sees a single blank value.
        /// </summary>
        public static string[] GetArguments(string input) // 6 , [1,2,3] , {1,2,3} , "123123,45467,dsfsdfsdfds"
        {
            List<string> arguments = new List<string>();
            bool insideQuotes = false;
            string currentArgument = "";

            for (int i = 0; i < input.Length; i++)
            {
                char c = input[i];

                // A quote opens or closes a quoted section only when no backslash comes before it;
                // an escaped quote falls through to the last branch and is kept as a literal
                // character.
                if (c == '"' && (i == 0 || input[i - 1] != '\\')) // ba dabl code tamod mishe
                {
                    insideQuotes = !insideQuotes;
                }
                else if (c == '\\' && i + 1 < input.Length && input[i + 1] == '"')
                {
                    // The backslash of an escaped quote is skipped here, so the next iteration
                    // sees the quote with a backslash before it and keeps it as text.
                    continue;
                }
                else if (c == '\n' && !insideQuotes)
                {
                    // Line breaks between arguments are dropped so a call spread over several
                    // lines parses like a one-line call; inside quotes they stay part of the
                    // value.
                    continue;
                }
                else if (c == ',' && !insideQuotes)
                {
                    // Trimming removes surrounding spaces from every argument, including spaces
                    // around quoted text, while spaces inside the quotes survive because the
                    // quotes were already removed from the character stream around them.
                    arguments.Add(currentArgument.Trim());
                    currentArgument = "";
                }
                else
                {
                    currentArgument += c;
                }
            }
            // The last argument has no trailing comma, so it is added after the loop; this is also
            // why an empty input produces one empty argument rather than none.
            arguments.Add(currentArgument.Trim());

            return arguments.ToArray();
        }
        #endregion

        /// <summary>
        /// Builds the final HTML of a view page. The page model and the master page markup are
        /// joined, and square-bracket placeholders are replaced with page, website, query-string
        /// and route values. The result then goes through the function evaluator. The master page
        /// is found from viewPage.xViewTemplateId and the website from that master page, and both
        /// records are expected to exist.
        /// </summary>
        public static string ToHtml(xViewPage viewPage, xContext context, IDateConvertor dateConvertor, HttpContext httpContext)
        {
            xMasterPage masterPage = new xMasterPageService(context).GetById(viewPage.xViewTemplateId)!;
            xWebsite xWebsite = new xWebsiteService(context).GetById(masterPage.xWebsiteId)!;

            // The page model text comes before the master markup, so whatever GetPageSetModel
            // emits is also subject to every replacement and function call below.
            string html = xPageModelTool.GetPageSetModel(viewPage) + masterPage.HtmlScript;

            // [page-body] and [page-parser] are substituted first, so placeholders written inside
            // the page body or parser code are still replaced by the later steps. A null property
            // value removes its placeholder, because string.Replace treats a null new value as
            // empty.
            html = html.Replace("[page-body]", viewPage.HtmlScript);
            html = html.Replace("[page-parser]", viewPage.ParserCode);
            html = html.Replace("[page-title]", viewPage.Title);
            html = html.Replace("[page-seo]", viewPage.SEOTitle);
            html = html.Replace("[page-seo-keywords]", viewPage.SEOKeywords);

            // Turns the comma-separated keywords into an array literal. Example: " a, b ,c"
            // becomes ["a", "b", "c"], while null, empty or space-only keywords give []. The
            // earlier [page-seo-keywords] replacement cannot touch this placeholder, because its
            // closing bracket sits in a different place.
            html = html.Replace("[page-seo-keywords-list]", (viewPage.SEOKeywords?.Trim()).IsNullOrEmpty() ? "[]" : "[\"" + string.Join("\", \"", viewPage.SEOKeywords!.Split(',').Select(a => a.Trim())) + "\"]");

            html = html.Replace("[page-seo-desc]", viewPage.SEODesc);
            html = html.Replace("[page-seo-description]", viewPage.SEODesc);
            html = html.Replace("[page-css]", viewPage.CssScript);
            html = html.Replace("[page-css-imports]", viewPage.CssImports);
            html = html.Replace("[page-javascript]", viewPage.JavaScript);
            html = html.Replace("[page-javascript-imports]", viewPage.JavaScriptImports);

            html = html.Replace("[copyright]", xWebsite.Copyright);
            html = html.Replace("[site-url]", xWebsite.Url);
            html = html.Replace("[site-title]", xWebsite.Title);
            html = html.Replace("[site-seo-title]", xWebsite.SeoTitle);
            html = html.Replace("[site-description]", xWebsite.Description);
            html = html.Replace("[site-seo-description]", xWebsite.SeoDescription);
            html = html.Replace("[site-email]", xWebsite.Email);
            html = html.Replace("[site-phone]", xWebsite.Phone);
            html = html.Replace("[site-address]", xWebsite.Address);
            html = html.Replace("[site-id]", xWebsite.Id.ToString());

            foreach (var kvp in viewPage.QueryStrings)
            {
                // Query-string values are URL-unescaped and then HTML-encoded, with parentheses
                // turned into character references. The call pattern needs a literal opening
                // parenthesis, so a request value inserted here has none for ProcessInput to treat
                // as an x-call. Example: key id with value 5 replaces [qs-id] with 5. Keys must
                // match the placeholder text exactly, because Replace is case-sensitive.
                html = html.Replace("[qs-" + kvp.Key + "]", EncodeRequestValue(Uri.UnescapeDataString(kvp.Value)));
            }

            foreach (var kvp in viewPage.RouteParams)
            {
                // Route parameters go through the same decode-then-encode step as query strings,
                // written in the page as [rp-key].
                html = html.Replace("[rp-" + kvp.Key + "]", EncodeRequestValue(Uri.UnescapeDataString(kvp.Value)));
            }

            // Functions run last, after every bracket placeholder is filled, so a placeholder
            // value can serve as a function argument. isSystem is passed as true, which makes the
            // report-based functions query with the System report type instead of Parser.
            return ProcessInput(html, context, dateConvertor, httpContext,true);
        }

        private static string EncodeRequestValue(string value)
        {
            // HTML-encodes a request value and also encodes ( and ), which WebUtility.HtmlEncode
            // leaves alone. Those two characters are what the function-call pattern looks for.
            return System.Net.WebUtility.HtmlEncode(value).Replace("(", "&#40;").Replace(")", "&#41;");
        }

        #region ProcessInput
        /// <summary>
        /// For Sample "${1.currentuser.username}" "${1.${1.parent}.username}"
        /// </summary>
        public static string ProcessInput(string input, Guid? formId, Guid? entryId, xContext context, IDateConvertor dateConvertor, HttpContext httpContext, bool isSystem = false, bool isSaveChange = true, IDbContextTransaction? transaction = null, bool SkipOnError = true, bool SkipProcessParserFunctions = false)
        {
            #region PreProcess Input
            // The ${...} pass runs only when both ids are known and there is text. Otherwise the
            // input goes straight to the function pass, or is returned unchanged when
            // SkipProcessParserFunctions is set.
            if (formId != null && entryId != null && !string.IsNullOrEmpty(input))
            {
                // Each returned sequence is handled as the dotted parts of one ${...} reference.
                // The code rebuilds the placeholder text by joining the parts with dots, so
                // ${customer.city.name} is the sequence [customer, city, name].
                List<List<string>> columns = CollectionTool.ExtractColumns(input);

                if (columns.Count > 0)
                {
                    // These caches live for this call only. forms maps an entry id to its
                    // lowercase column names and string values. formsCol maps a form id to each
                    // field's relation and lowercase data type. reports maps an entry id to one
                    // report row. Several references passing through the same related record
                    // therefore share one query.
                    Dictionary<Guid, Dictionary<string, string>> reports = new();
                    Dictionary<Guid, Dictionary<string, string>> forms = new();
                    Dictionary<Guid, Dictionary<string, FormCol>> formsCol = new();

                    // The starting entry is loaded up front because every sequence begins by
                    // reading one of its columns.
                    loadForm((Guid)entryId, (Guid)formId, forms, formsCol, context, dateConvertor, httpContext);

                    foreach (var seq in columns)
                    {
                        if (seq.Count == 1)
                        {
                            // A single-part reference reads a column of the starting entry
                            // directly. The name is lowercased first, so ${Title} and ${title}
                            // read the same column. A name that is not a column throws
                            // KeyNotFoundException.
                            input = input.Replace("${" + seq[0] + "}", forms[(Guid)entryId][seq[0].ToLower()]);
                            continue;
                        }

                        // entryTemp and formTemp follow the hops. After each relation step they
                        // point at the related entry and its form or report, and type records how
                        // the last hop's field is to be read.
                        Guid entryTemp = (Guid)entryId;
                        Guid formTemp = (Guid)formId;

                        string type = "parent";

                        #region If this process
                        // When the first part is thisFormReport, values come from the default
                        // report of the starting form instead of the form itself. formTemp then
                        // holds that report's id and the loop does not move to another entry.
                        // Example: ${thisFormReport.total} reads column total of the report row
                        // whose Id is the starting entry id.
                        if (seq[0].ToLower() == "thisformreport") // if the process has used the thisFormReport word
                        {
                            formTemp = new xReportService(context).FirstOrDefault(a => a.IsDefault == true && a.xFormId == formTemp)!.Id;
                            type = "report";
                        }
                        #endregion

                        // Each step reads part i-1 as a field of the current entry and decides how
                        // part i is reached. The final part is always the column whose value
                        // replaces the whole placeholder.
                        for (int i = 1; i < seq.Count; i++)
                        {
                            #region Process If This Report
                            // Handles the pattern field.formReport.column: the field holds the id
                            // of a related entry, and the column is read from the default report
                            // of the related form. i moves past the formReport word, so exactly
                            // one column must follow it; with more parts the type check below
                            // throws, because type is report. Example:
                            // ${customer.formReport.total} loads the report row for the customer
                            // entry and returns its total column.
                            if (seq[i].ToLower() == "formreport") // if the process has used the formReport word, e.g. field.formReport.column
                            {
                                // An empty related id stops this reference and leaves its
                                // placeholder in the text unchanged.
                                if ((forms?[entryTemp]?[seq[i - 1].ToLower()]).IsNullOrEmpty())
                                    break;
                                entryTemp = Guid.Parse(forms![entryTemp][seq[i - 1].ToLower()]);
                                Guid.TryParse(formsCol[formTemp][seq[i - 1].ToLower()].relation, out Guid relationFormId);
                                // The related form is recognised either by a Guid relation or by a
                                // relation written as the table name tbl_cf_{prefix}_{name}. When
                                // the relation is a table name, TryParse fails and only the
                                // table-name comparison can find the report.
                                formTemp = new xReportService(context).FirstOrDefault(a => a.IsDefault == true && (("tbl_cf_" + a.xForm.Prefix + "_" + a.xForm.Name) == formsCol[formTemp][seq[i - 1].ToLower()].relation || a.xFormId == relationFormId))!.Id;
                                type = "report";
                                i++;
                            }
                            else if (seq[i - 1].ToLower() == "thisformreport")
                            {
                            }
                            else if (forms[entryTemp][seq[i - 1].ToLower()] == "")
                            {
                                // An empty relation value means there is no related record, so the
                                // whole reference becomes an empty string and the rest of the path
                                // is skipped.
                                input = input.Replace("${" + string.Join('.', seq) + "}", "");
                                break;
                            }
                            #endregion
                            else
                            {
                                // This is an ordinary relation hop. The field's value is parsed as
                                // the related entry id, and a value that is not a Guid throws. The
                                // field definition supplies the related form and the field's data
                                // type.
                                entryTemp = new Guid(forms![entryTemp][seq[i - 1].ToLower()]);

                                string relationTemp = formsCol[formTemp][seq[i - 1].ToLower()].relation!;
                                type = formsCol[formTemp][seq[i - 1].ToLower()].type!;

                                // The relation may be stored as a form id or as the table name
                                // tbl_cf_{prefix}_{name}. When it is not a Guid, the form is found
                                // by rebuilding that name from each form's prefix and name.
                                if (!Guid.TryParse(relationTemp, out formTemp))
                                {
                                    formTemp = new xFormService(context).FirstOrDefault(a => ("tbl_cf_" + a.Prefix + "_" + a.Name) == relationTemp)!.Id;
                                }
                            }

                            // Intermediate parts must be parent fields so that the next hop can
                            // read another form entry. The related entry is loaded now, which puts
                            // its columns and field definitions in the caches for the next step.
                            if (i < seq.Count - 1)
                            {
                                if (type != "parent")
                                    throw new Exception($"column '{seq[i - 1]}' in '${{{string.Join('.', seq)}}}' not a parent field");
                                loadForm(entryTemp, formTemp, forms, formsCol, context, dateConvertor, httpContext);
                            }
                            else if (type == "parent")
                            {
                                // At the final part, a parent hop reads the column from the
                                // related form entry. Example: ${customer.city.name} hops from
                                // customer to city, loads the city entry and returns its name
                                // column.
                                loadForm(entryTemp, formTemp, forms, formsCol, context, dateConvertor, httpContext);
                                input = input.Replace("${" + string.Join('.', seq) + "}", forms[entryTemp][seq[i].ToLower()]);
                            }
                            else if (type == "report")
                            {
                                // For a report field, the relation id held in formTemp is used as
                                // the report id, and the report row is fetched for the related
                                // entry id.
                                loadReport(entryTemp, formTemp, reports, context, dateConvertor, httpContext, isSystem);
                                input = input.Replace("${" + string.Join('.', seq) + "}", reports[entryTemp][seq[i].ToLower()]);
                            }
                            else
                            {
                                // Any other field type cannot be followed as a path and stops the
                                // whole call with an exception.
                                throw new Exception($"column '{seq[i - 1]}' in '${{{string.Join('.', seq)}}}' not a parent or report field");
                            }
                        }
                    }
                }
            }
            #endregion

            //start function parser
            if (!SkipProcessParserFunctions)
                return ProcessInput(input, context, dateConvertor, httpContext, isSystem, isSaveChange, transaction, SkipOnError);
            else
                return input;
        }

        /// <summary>
        /// Holds the per-field data needed to follow a relation. relation is a form id, report id
        /// or table name, and is empty when the field has none. type is the field's DataType name
        /// in lower case, such as parent or report, which ProcessInput compares as text.
        /// </summary>
        private class FormCol
        {
            public string? relation;
            public string? type;
        }
        /// <summary>
        /// Loads one form entry into the caches unless that entry id is already present. The row is
        /// fetched through xDynamicFormService.Find with an Id equality filter. Its values are
        /// stored as strings under lowercase keys, with null becoming an empty string. Field
        /// definitions are cached once per form id, so later hops through the same form reuse them.
        /// Two fields whose names differ only in case make ToDictionary throw.
        /// </summary>
        private static void loadForm(Guid entryId, Guid formId, Dictionary<Guid, Dictionary<string, string>> forms, Dictionary<Guid, Dictionary<string, FormCol>> formsCol, xContext context, IDateConvertor dateConvertor, HttpContext httpContext)
        {
            if (!forms.ContainsKey(entryId))
            {
                var form = new xFormService(context).GetById(formId)!;
                var fields = new xFieldService(context).Where(a => a.xFormId == form.Id).ToList();

                xResult result = xDynamicFormService.Find(context, form, fields, dateConvertor, new() { new xFilterOption { FilterOperator = FilterOperator.Equal, PropertyName = "Id", PropertyValue = entryId } });

                // result.Data is cast to a single column-to-value dictionary, so Find is expected
                // to return one record for the Id filter.
                forms.Add(entryId, ((Dictionary<string, object>)result.Data!).ToDictionary(a => a.Key.ToLower(), a => a.Value?.ToString() ?? ""));

                if (!formsCol.ContainsKey(formId))
                {
                    // The data type enum is turned into its lowercase name, which is the text
                    // ProcessInput tests against parent and report.
                    formsCol.Add(formId, fields.ToDictionary(a => a.Name.ToLower(), a => new FormCol { relation = a.Relation ?? "", type = a.DataType.ToString().ToLower() }));
                }
            }
        }
        private static void loadReport(Guid entryId, Guid reportId, Dictionary<Guid, Dictionary<string, string>> reports, xContext context, IDateConvertor dateConvertor, HttpContext httpContext, bool isSystem = false)
        {
            if (!reports.ContainsKey(entryId))
            {
                xResult result = xReportTool.GetReport(dateConvertor, context, reportId, GetReportType.System, "*", false, "Id = @Id", "", 0, 0, new() { { "Id", entryId.ToString() } }, httpContext);
                xReportServiceDataHelper data = (xReportServiceDataHelper)result.Data!;

                reports.Add(entryId, data.dataTable.Columns.OfType<DataColumn>().ToDictionary(col => col.ColumnName.ToLower(), c => data.dataTable.Rows[0][c].ToString() ?? ""));
            }
        }
        /// <summary>
        /// Evaluates the x-call language in a loop: find the first call whose arguments contain no
        /// unquoted parentheses, compute it, and replace its text with the result, until no call is
        /// left. An outer call cannot match while an inner one is still present, so calls run from
        /// the innermost outward and left to right. Example: xSum(1, xMultiply(2, 3)) first becomes
        /// xSum(1, 6) and then 7. Every nested call runs, so xIf does not stop calls in its
        /// discarded branch from executing.
        /// </summary>
        public static string ProcessInput(string input, xContext context, IDateConvertor dateConvertor, HttpContext httpContext, bool isSystem = false, bool isSaveChange = true, IDbContextTransaction? transaction = null, bool SkipOnError = true)
        {
            // The name after x is a word or word.word. The alternation tries a plain word first
            // and backtracks to the dotted form for names such as table.js. The argument part
            // accepts anything except parentheses and double quotes, or a double-quoted string
            // with backslash escapes, matched lazily up to the first closing parenthesis, so a
            // quoted string may contain parentheses. The \b keeps an x inside a longer word, as in
            // box(, from starting a call.
            Regex regex = new Regex(@"\bx(\w+|\w+\.\w+)\(((?:[^()""]|""(?:\\.|[^""\\])*"")*?)\)");
            // There is one variable store per evaluation pass. setvar, setarray and setmodel add
            // to it and the get functions read it, so values never carry over between separate
            // ProcessInput calls.
            Dictionary<string, object> variables = new();

            // Null or empty input ends the loop at once, and the method then returns an empty
            // string.
            while (!input.IsNullOrEmpty())
            {
                Match match = regex.Match(input);
                if (!match.Success)
                    break;
                // Group 0 is the full call text used for the replacement, group 1 is the name
                // without the leading x, and group 2 is the raw text between the parentheses.
                string originalFunction = match.Groups[0].Value;
                string functionName = match.Groups[1].Value;
                string[] arguments = GetArguments(match.Groups[2].Value);

                string result;

                try
                {
                    result = ProcessFunction(functionName, arguments, ref variables, context, dateConvertor, httpContext, isSystem, isSaveChange, transaction);
                }
                catch (Exception ex)
                {
                    // Failures are logged at error level with the call text, the function name and
                    // its arguments, before deciding whether to continue.
                    xLoger.Log(Serilog.Events.LogEventLevel.Error, xLogType.System, xResultType.Failed, "QCode Function execution failed for " + originalFunction, null, null, null, new { functionName, arguments }, ex);

                    // With SkipOnError, the failing call is replaced by an empty string and
                    // evaluation goes on. Otherwise the exception propagates and the rest of the
                    // input stays unevaluated; only this mode lets xErrorIf stop processing.
                    if (SkipOnError)
                    {
                        result = "";
                    }
                    else
                    {
                        throw;
                    }
                }

                // Replace swaps every identical occurrence of the call at once, so repeated
                // identical calls are computed only once per pass. The result is scanned again on
                // the next iteration, so a result that itself contains call syntax is evaluated
                // too.
                input = input.Replace(originalFunction, result);
            }

            // Only line breaks and spaces are trimmed from the ends. Other whitespace, such as
            // tabs or carriage returns, stays.
            return input?.Trim(new char[] { '\n', ' ' }) ?? "";
        }
        #endregion

        /// <summary>
        /// Maps a lowercase function name to its implementation, so xIF and xif reach the same
        /// handler. Names not listed return an empty string, which silently removes an unknown call
        /// from the text. divVar is the pass-wide variable store: it is passed by reference to the
        /// functions that add to it and by value to those that only read it. isSaveChange and
        /// transaction go to every function that writes records.
        /// </summary>
        private static string ProcessFunction(string functionName, string[] arguments, ref Dictionary<string, object> divVar, xContext context, IDateConvertor dateConvertor, HttpContext httpContext, bool isSystem, bool isSaveChange, IDbContextTransaction? transaction)
        {
            #region  
            switch (functionName.ToLower())
            {
                case "trim": return TrimFunction(arguments);
                case "sum": return SumFunction(arguments);
                case "multiply": return MultiplyFunction(arguments);
                case "devide": return DevideFunction(arguments);
                case "replace": return ReplaceFunction(arguments);
                case "random": return RandomFunction(arguments);
                case "concat": return ConcatFunction(arguments);
                case "tomiladi": return xToMiladi(arguments, dateConvertor);
                case "adddatetime": return xAddDateTime(arguments, dateConvertor);
                case "datediff": return xDateDiff(arguments, dateConvertor);
                case "copyformfile": return xCopyFormFile(context, arguments, isSaveChange, transaction);
                case "hpfpdffile": return xHPFPDFFile(context, httpContext, arguments, isSystem, isSaveChange, transaction);
                case "hpfpdfbase64": return xHPFPDFBase64(context, httpContext, arguments, isSystem, isSaveChange, transaction);
                case "stiwordfile": return xStiWordFile(context, httpContext, arguments, isSystem, isSaveChange, transaction);
                case "stiwordbase64": return xStiWordBase64(context, httpContext, arguments, isSystem, isSaveChange, transaction);
                case "stipdffile": return xStiPDFFile(context, httpContext, arguments, isSystem, isSaveChange, transaction);
                case "stipdfbase64": return xStiPDFBase64(context, httpContext, arguments, isSystem, isSaveChange, transaction);
                case "getfieldid": return xGetFieldId(context, arguments);
                case "getformfile": return xGetFormFile(context, arguments);
                case "getformfilename": return xGetFormFileName(context, arguments);
                case "uploadformfile": return xUploadFormFile(context, arguments, isSaveChange, transaction);
                case "get": return xGetFunction(httpContext, context, dateConvertor, arguments);
                case "qs": return xQSFunction(httpContext, arguments);
                case "if": return xIfFunctions(arguments);
                case "switch": return xSwitchFunctions(arguments);
                case "errorif": return xErrorIf(arguments);
                case "and": return xAndFunctions(arguments);
                case "or": return xOrFunctions(arguments);
                case "not": return xNotFunctions(arguments);
                case "insertlinkreport": return xInsertLinkReport(arguments, context, dateConvertor, httpContext);
                case "setmodel": return xSetModel(arguments, isSystem, context, dateConvertor, ref divVar, httpContext);
                case "getmodel": return xGetModel(arguments, divVar, context, httpContext);
                case "list": return xListFunction(arguments, isSystem, context, dateConvertor, httpContext);
                case "setvar": return xSetVar(arguments, ref divVar, context, httpContext);
                case "getvar": return xGetVar(arguments, divVar, context, httpContext);
                case "getmdlvar": return xGetMdlVar(arguments, context, httpContext);
                case "getarray": return xGetArray(arguments, divVar, context, httpContext);
                case "setarray": return xSetArray(arguments, ref divVar, context, httpContext);
                case "listvalue": return xListValue(arguments, context);
                case "listtitle": return xListTitle(arguments, context);
                case "isingroup": return xIsInGroup(arguments, context, httpContext);
                case "getcoverofpost": return xGetCoverOfPost(arguments, context);
                case "getcoverofpeople": return xGetCoverOfPeople(arguments, context);
                case "managerofcover": return xManagerOfCover(arguments, context);
                case "managerofunit": return xManagerOfUnit(arguments, context);
                case "parentofunit": return xParentOfUnit(arguments, context);
                case "peopleofcover": return xPeopleOfCover(arguments, context);
                case "getpeoplebynationalid": return xPeopleOfNationalId(arguments, context);
                case "getpostbycode": return xPostOfCode(arguments, context);
                case "postofcover": return xPostOfCover(arguments, context);
                case "nameofpost": return xNameOfPost(arguments, context);
                case "resnameofpost": return xResNameOfPost(arguments, context);
                case "codeofpost": return xCodeOfPost(arguments, context);
                case "mobileofcover": return xMobileOfCover(arguments, context);
                case "firstnameofcover": return xFirstNameOfCover(arguments, context);
                case "lastnameofcover": return xLastNameOfCover(arguments, context);
                case "nameofcover": return xNameOfCover(arguments, context);
                case "fullnameofcover": return xFullNameOfCover(arguments, context);
                case "insertpeople": return xInsertPeople(arguments, context, isSaveChange, transaction);
                case "updatepeople": return xUpdatePeople(arguments, context, isSaveChange, transaction);
                case "insertorupdatepeople": return xInsertOrUpdatePeople(arguments, context, isSaveChange, transaction);
                case "insertorupdatepost": return xInsertOrUpdatePost(arguments, context, isSaveChange, transaction);
                case "insertpost": return xInsertPost(arguments, context, isSaveChange, transaction);
                case "updatepost": return xUpdatePost(arguments, context, isSaveChange, transaction);
                case "insertform": return xInsertForm(arguments, dateConvertor, httpContext, context, isSaveChange, transaction);
                case "updateform": return xUpdateForm(arguments, context, isSaveChange, transaction);
                case "hastartprocess": return xHAStartProcess(arguments, context, httpContext);
                case "hareport": return xHAReport(arguments, context, httpContext);
                case "calldbfunction": return xCallDBFunction(arguments, context);
                case "calldbprocedure": return xCallDBProcedure(arguments, context, isSaveChange, transaction);
                case "getdatadbprocedure": return xGetDataDBProcedure(arguments, context);
                case "table.html": return xTable_HTML(arguments);
                case "table.js": return xTable_JS(arguments, context, httpContext, dateConvertor);
                case "indicator.new": return xIndicator_new(arguments, context, dateConvertor, isSaveChange, transaction);
                case "computehmacsha256": return xComputeHmacSha256(arguments);
                default: return "";
            };
            #endregion
        }

        /// <summary>
        /// Stores the second argument under the name given in the first. Dictionary.Add throws when
        /// the name is already set in this pass, so a variable cannot be reassigned. The call
        /// itself produces no text.
        /// </summary>
        private static string xSetVar(string[] arguments, ref Dictionary<string, object> valuePairs, xContext context, HttpContext httpContext)
        {
            valuePairs.Add(arguments[0], arguments[1]);
            return "";
        }
        /// <summary>
        /// Returns a stored value as text. A name never set in this pass throws
        /// KeyNotFoundException, which ProcessInput then handles according to SkipOnError.
        /// </summary>
        private static string xGetVar(string[] arguments, Dictionary<string, object> valuePairs, xContext context, HttpContext httpContext)
        {
            return valuePairs[arguments[0]].ToString();
        }
        /// <summary>
        /// Reads a module variable by its combined key, prefix and key joined by an underscore.
        /// Example: sales_rate matches Prefix sales with Key rate. No match throws.
        /// </summary>
        private static string xGetMdlVar(string[] arguments, xContext context, HttpContext httpContext)
        {
            var mdlVar = new xModuleVariableService(context).FirstOrDefault(a => a.Prefix + "_" + a.Key == arguments[0]);
            if(mdlVar == null)
                throw new ArgumentNullException($"mdlVar with key {arguments[0]} not found");
            return mdlVar.Value; 
        }
        /// <summary>
        /// Stores the whole argument array, name included, under the first argument, so the
        /// elements start at position 1 of the stored array. A name already used in this pass makes
        /// Add throw.
        /// </summary>
        private static string xSetArray(string[] arguments, ref Dictionary<string, object> dicArray, xContext context, HttpContext httpContext)
        {
            dicArray.Add(arguments[0], arguments);
            return "";
        }
        private static string xGetArray(string[] arguments, Dictionary<string, object> dicArray, xContext context, HttpContext httpContext)
        {
            // The index is shifted by one to skip the stored name. Example: after
            // xSetArray(colors, red, blue), xGetArray(colors, 1) returns blue and index 0 returns
            // red. An index past the end throws IndexOutOfRangeException.
            return ((string[])dicArray[arguments[0]])[1 + int.Parse(arguments[1])];
        }

        #region Helpers And Functions
        /// <summary>
        /// Trims the first argument by the characters of the second argument, taken as a set. With
        /// no second argument, or an empty one, it trims spaces. Example: xTrim(--a-+, -+) returns
        /// a.
        /// </summary>
        private static string TrimFunction(string[] arguments)
        {
            string input = arguments[0];
            string trimChars = arguments.Length == 1 || arguments[1].IsNullOrEmpty() ? " " : arguments[1];

            return trimChars.Length == 1 ? input.Trim(trimChars[0]) : input.Trim(trimChars.ToArray());
        }
        private static string ReplaceFunction(string[] arguments)
        {
            // Plain case-sensitive replacement of every occurrence. An empty second argument makes
            // string.Replace throw ArgumentException.
            return arguments[0].Replace(arguments[1], arguments[2]);
        }
        /// <summary>
        /// Only the first letter of the type argument matters. d or f gives a decimal between min
        /// and max, rounded to at most two places. i gives a whole number from min up to, but not
        /// including, max. Example: xRandom(i, 1, 7) yields 1 to 6. Any other type gives an empty
        /// string, after both bounds have been parsed.
        /// </summary>
        private static string RandomFunction(string[] arguments)
        {
            char type = arguments[0].ToLower()[0];
            double minDouble = double.Parse(arguments[1]);
            double maxDouble = double.Parse(arguments[2]);
            switch (type)
            {
                case 'd':
                    return (new Random().NextDouble() * (maxDouble - minDouble) + minDouble).ToString("0.##");
                case 'f':
                    return (new Random().NextDouble() * (maxDouble - minDouble) + minDouble).ToString("0.##");
                case 'i':
                    // The bounds are truncated to whole numbers, and NextInt64 throws when min is
                    // greater than max.
                    long minint = (long)minDouble;
                    long maxint = (long)maxDouble;
                    return new Random().NextInt64(minint, maxint).ToString();
                default:
                    return "";
            }
        }
        /// <summary>
        /// Adds every argument that parses as a number, silently skips the rest, and formats with
        /// at most two decimals. Example: xSum(1.5, abc, 2.25) gives 3.75. A call with no numeric
        /// arguments gives 0.
        /// </summary>
        private static string SumFunction(string[] arguments)
        {
            double sum = 0;

            foreach (var item in arguments)
            {
                try
                {
                    sum += double.Parse(item);
                }
                catch
                {
                }
            }
            return sum.ToString("0.##");
        }
        /// <summary>
        /// Multiplies the arguments that parse as numbers and ignores the others. With none numeric
        /// the result is 1. Example: xMultiply(2, x, 2.5) gives 5.
        /// </summary>
        private static string MultiplyFunction(string[] arguments)
        {
            double mul = 1;
            foreach (var item in arguments)
            {
                try
                {
                    mul *= double.Parse(item);
                }
                catch { }
            }
            return mul.ToString("0.##");
        }
        /// <summary>
        /// Divides the first argument by the second. The optional third argument is returned
        /// instead when either operand does not parse or the divisor is zero; when it is absent or
        /// not a number, that fallback is 0. Example: xDevide(10, 3) gives 3.33 and xDevide(1, 0,
        /// -1) gives -1.
        /// </summary>
        private static string DevideFunction(string[] arguments)
        {
            double dividend, divisor, dDefault;

            if (arguments.Length > 2)
            {
                if (!double.TryParse(arguments[2], out dDefault))
                    dDefault = 0;
            }
            else
                dDefault = 0;

            if (!double.TryParse(arguments[0], out dividend))
                return dDefault.ToString("0.##");
            if (!double.TryParse(arguments[1], out divisor))
                return dDefault.ToString("0.##");
            if (divisor == 0)
                return dDefault.ToString("0.##");

            return (dividend / divisor).ToString("0.##");
        }
        /// <summary>
        /// Joins the arguments with no separator. GetArguments trims each one, so spaces between
        /// pieces survive only inside quotes.
        /// </summary>
        private static string ConcatFunction(string[] arguments)
        {
            string result = "";

            foreach (var item in arguments)
            {
                result += item;
            }

            return result;
        }
        /// <summary>
        /// Parses the text with the date convertor and writes it back as year-month-day. Hours,
        /// minutes and seconds are added only when the input contains a colon, which is taken as
        /// the sign of a time part.
        /// </summary>
        private static string xToMiladi(string[] arguments, IDateConvertor dateConvertor)
        {
            DateTime d = dateConvertor.ToDateTime(arguments[0]);
            if (arguments[0].Contains(":"))
                return d.ToString("yyyy-MM-dd HH:mm:ss");
            else
                return d.ToString("yyyy-MM-dd");
        }
        /// <summary>
        /// Arguments are a unit, a date text and a whole count, which may be negative. Units are
        /// case-sensitive: m is minutes, M is months and D is days. An unknown unit returns the
        /// parsed date unchanged, written back through the date convertor's text form.
        /// </summary>
        private static string xAddDateTime(string[] arguments, IDateConvertor dateConvertor)
        {//"s,m,h,D,M,Y"
            string type = arguments[0];
            DateTime d = dateConvertor.ToDateTime(arguments[1]);
            int count = int.Parse(arguments[2]);

            switch (type)
            {
                case "s":
                    d = d.AddSeconds(count);
                    break;
                case "m":
                    d = d.AddMinutes(count);
                    break;
                case "h":
                    d = d.AddHours(count);
                    break;
                case "D":
                    d = d.AddDays(count);
                    break;
                case "M":
                    d = d.AddMonths(count);
                    break;
                case "Y":
                    d = d.AddYears(count);
                    break;
            }

            return dateConvertor.ToText(d);
        }
        /// <summary>
        /// Subtracts the third argument's date from the second's, so the result is negative when
        /// the first date is earlier. Months and years are approximated as 30 and 365 days, and the
        /// value is truncated toward zero. Example: a difference of 45 days gives 45 for D and 1
        /// for M. An unknown unit gives 0.
        /// </summary>
        private static string xDateDiff(string[] arguments, IDateConvertor dateConvertor)
        {//"s,m,h,D,M,Y"
            string type = arguments[0];

            TimeSpan d = dateConvertor.ToDateTime(arguments[1]) - dateConvertor.ToDateTime(arguments[2]);
            double count = 0;

            switch (type)
            {
                case "s":
                    count = d.TotalSeconds;
                    break;
                case "m":
                    count = d.TotalMinutes;
                    break;
                case "h":
                    count = d.TotalHours;
                    break;
                case "D":
                    count = d.TotalDays;
                    break;
                case "M":
                    count = d.TotalDays / 30;
                    break;
                case "Y":
                    count = d.TotalDays / 365;
                    break;
            }

            return ((int)count).ToString();
        }
        /// <summary>
        /// Expects form and field joined by a dot, with the form written as prefix_name. Example:
        /// hr_leave.days matches field days on the form whose Prefix is hr and Name is leave,
        /// compared without case. The field must exist, because the result is read without a check.
        /// </summary>
        private static string xGetFieldId(xContext context, string[] arguments)
        {
            string formName = arguments[0].Split('.')[0].ToLower();
            string fieldName = arguments[0].Split('.')[1].ToLower();

            return new xFieldService(context).FirstOrDefault(a => a.Name.ToLower() == fieldName.ToLower() && ((a.xForm.Prefix.ToLower() + "_" + a.xForm.Name.ToLower()) == formName))!.Id.ToString();
        }

        /// <summary>
        /// Copy From File
        /// </summary>
        /// <param name="arguments">arg1 = fileId , arg2 = fielId (optinonal)</param>
        /// <returns>new File Id</returns>
        private static string xCopyFormFile(xContext context, string[] arguments, bool isSaveChange, IDbContextTransaction? transaction)
        {

            // Returns an empty string rather than throwing when the id does not parse, the file is
            // missing or the insert fails, so callers must test for empty text.
            Guid fileId;
            if (Guid.TryParse(arguments[0], out fileId))
            {
                var file = new xModuleFileService(context).GetById(fileId);
                if (file != null)
                {
                    // Detaching the loaded file stops the context from tracking it. Changing its
                    // Id and inserting it then creates a second row with the same content instead
                    // of updating the first one.
                    context.Entry(file).State = Microsoft.EntityFrameworkCore.EntityState.Detached;

                    file.Id = Guid.NewGuid();

                    // The optional second argument moves the copy to another field. Without it,
                    // the copy stays on the field of the source file.
                    file.xFieldId = arguments.Length > 1 ? Guid.Parse(arguments[1]) : file.xFieldId;

                    file.CreatedOn = DateTime.UtcNow;
                    // The copy is treated as newly created: its creation time is set to the
                    // current UTC time and any update time is cleared.
                    file.UpdatedOn = null;

                    var res = new xModuleFileService(context).Insert(file,isSaveChange, transaction);

                    if (res.IsSucced)
                    {
                        return file.Id.ToString();
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// HTMLPrintFormat To Pdf File
        /// </summary>
        /// <returns>new FileId</returns>
        private static string xHPFPDFFile(xContext context, HttpContext httpContext, string[] arguments, bool isSystem, bool isSaveChange, IDbContextTransaction? transaction)
        {
            // Arguments are the HTML print format id, the field the new file belongs to, and an
            // optional third value passed unchanged to exportTo. Any failure to find the format,
            // export it or save the file throws, unlike xCopyFormFile.
            Guid guid;
            if (Guid.TryParse(arguments[0], out guid))
            {
                xPrintFormat_html? printFormat = new xPrintFormat_htmlService(context).GetById(guid);
                if (printFormat != null)
                {
                    // .Result blocks until the asynchronous export finishes, because the parser
                    // functions are synchronous.
                    var result = xPrintFormatHtmlTool.exportTo(printFormat, "pdf", arguments.Length < 3 ? "" : arguments[2], context, httpContext).Result;

                    if (!result.IsSucced)
                        throw new Exception(result.Description);

                    byte[] pdfBytes = (byte[])result.Data!;

                    // The title and all file names come from the print format title plus .pdf, so
                    // two files from the same format get the same names.
                    xModuleFile file = new xModuleFile()
                    {
                        Title = printFormat.Title,
                        SavePath = printFormat.Title + ".pdf",
                        OrginalFileName = printFormat.Title + ".pdf",
                        SystemFileName = printFormat.Title + ".pdf",
                        Extenstion = "pdf",
                        Data = pdfBytes,
                        FileSize = pdfBytes.Length,
                        xFieldId = Guid.Parse(arguments[1]),
                    };

                    var res = new xModuleFileService(context).Insert(file,isSaveChange, transaction);

                    if (res.IsSucced)
                    {
                        return file.Id.ToString();
                    }
                    else
                        throw new Exception(res.Description);
                }
            }
            // Reached when the id does not parse or no print format has that id; the exception
            // carries a fixed message.
            throw new Exception("قالب چاپی یافت نشد!");
        }
        /// <summary>
        /// HTMLPrintFormat To Base64 PDF
        /// </summary>
        /// <returns>base64 string</returns>
        private static string xHPFPDFBase64(xContext context, HttpContext httpContext, string[] arguments, bool isSystem, bool isSaveChange, IDbContextTransaction? transaction)
        {
            // Runs the same export as xHPFPDFFile but stores nothing. The optional second argument
            // goes to exportTo, and the PDF bytes are returned as Base64 text.
            Guid guid;
            if (Guid.TryParse(arguments[0], out guid))
            {
                xPrintFormat_html? printFormat = new xPrintFormat_htmlService(context).GetById(guid);
                if (printFormat != null)
                {
                    var result = xPrintFormatHtmlTool.exportTo(printFormat, "pdf", arguments.Length < 2 ? "" : arguments[1], context, httpContext).Result;

                    if (!result.IsSucced)
                        throw new Exception(result.Description);

                    byte[] pdfBytes = (byte[])result.Data!;

                    return Convert.ToBase64String(pdfBytes);
                }
            }

            throw new Exception("قالب چاپی یافت نشد!");
        }
        /// <summary>
        /// StiPrint  To Word File
        /// </summary>
        /// <returns>new fileId</returns>
        private static string xStiWordFile(xContext context, HttpContext httpContext, string[] arguments, bool isSystem, bool isSaveChange, IDbContextTransaction? transaction)
        {
            // Loads the stored report definition into a StiReport and registers its data through
            // xPrintFormatTool.RegData. It then exports the report to Word and saves the bytes as
            // a new module file on the field given by the second argument. The optional third
            // argument goes to RegData, and isSystem selects the System report type instead of
            // Parser.
            Guid guid;
            if (Guid.TryParse(arguments[0], out guid))
            {
                xPrintFormat? printFormat = new xPrintFormatService(context).GetById(guid);
                if (printFormat != null)
                {
                    Stimulsoft.Report.StiReport stiReport = new Stimulsoft.Report.StiReport();
                    stiReport.Load(printFormat.Data);

                    var result = xPrintFormatTool.RegData(stiReport, arguments.Length < 3 ? null : arguments[2], context, httpContext, isSystem ? GetReportType.System : GetReportType.Parser);

                    if (!result.IsSucced)
                        throw new Exception(result.Description);

                    // The export writes into an in-memory stream whose contents become the file
                    // data. ReportName supplies the title and the .docx file names.
                    Stimulsoft.Report.Export.StiWordExportService export = new Stimulsoft.Report.Export.StiWordExportService();
                    MemoryStream memoryStream = new MemoryStream();

                    export.ExportWord(stiReport, memoryStream);

                    byte[] wordBytes = memoryStream.ToArray();

                    xModuleFile file = new xModuleFile()
                    {
                        Title = stiReport.ReportName,
                        SavePath = stiReport.ReportName + ".docx",
                        OrginalFileName = stiReport.ReportName + ".docx",
                        SystemFileName = stiReport.ReportName + ".docx",
                        Extenstion = "docx",
                        Data = wordBytes,
                        FileSize = wordBytes.Length,
                        xFieldId = Guid.Parse(arguments[1]),
                    };

                    var res = new xModuleFileService(context).Insert(file,isSaveChange, transaction);

                    if (res.IsSucced)
                    {
                        return file.Id.ToString();
                    }
                    else
                        throw new Exception(res.Description);
                }
            }
            throw new Exception("قالب چاپی یافت نشد!");
        }
        /// <summary>
        /// StiPrint To base64 Word File
        /// </summary>
        /// <returns>Base64 String</returns>
        private static string xStiWordBase64(xContext context, HttpContext httpContext, string[] arguments, bool isSystem, bool isSaveChange, IDbContextTransaction? transaction)
        {
            // Follows the same steps as xStiWordFile but returns the Word bytes as Base64. With no
            // field id, the optional data argument moves to the second position.
            Guid guid;
            if (Guid.TryParse(arguments[0], out guid))
            {
                xPrintFormat? printFormat = new xPrintFormatService(context).GetById(guid);
                if (printFormat != null)
                {
                    Stimulsoft.Report.StiReport stiReport = new Stimulsoft.Report.StiReport();
                    stiReport.Load(printFormat.Data);

                    var result = xPrintFormatTool.RegData(stiReport, arguments.Length < 2 ? null : arguments[1], context, httpContext, isSystem ? GetReportType.System : GetReportType.Parser);

                    if (!result.IsSucced)
                        throw new Exception(result.Description);

                    Stimulsoft.Report.Export.StiWordExportService export = new Stimulsoft.Report.Export.StiWordExportService();
                    MemoryStream memoryStream = new MemoryStream();

                    export.ExportWord(stiReport, memoryStream);

                    byte[] wordBytes = memoryStream.ToArray();

                    return Convert.ToBase64String(wordBytes);
                }
            }
            throw new Exception("قالب چاپی یافت نشد!");
        }
        /// <summary>
        /// StiPrint To pdf File
        /// </summary>
        /// <returns>fileId</returns>
        private static string xStiPDFFile(xContext context, HttpContext httpContext, string[] arguments, bool isSystem, bool isSaveChange, IDbContextTransaction? transaction)
        {
            // PDF counterpart of xStiWordFile, with the same argument positions: format id, field
            // id, then the optional RegData argument.
            Guid guid;
            if (Guid.TryParse(arguments[0], out guid))
            {
                xPrintFormat? printFormat = new xPrintFormatService(context).GetById(guid);
                if (printFormat != null)
                {
                    Stimulsoft.Report.StiReport stiReport = new Stimulsoft.Report.StiReport();
                    stiReport.Load(printFormat.Data);

                    var result = xPrintFormatTool.RegData(stiReport, arguments.Length < 3 ? null : arguments[2], context, httpContext, isSystem ? GetReportType.System : GetReportType.Parser);

                    if (!result.IsSucced)
                        throw new Exception(result.Description);

                    Stimulsoft.Report.Export.StiPdfExportService export = new Stimulsoft.Report.Export.StiPdfExportService();
                    MemoryStream memoryStream = new MemoryStream();

                    export.ExportPdf(stiReport, memoryStream);

                    byte[] pdfBytes = memoryStream.ToArray();

                    xModuleFile file = new xModuleFile()
                    {
                        Title = stiReport.ReportName,
                        SavePath = stiReport.ReportName + ".pdf",
                        OrginalFileName = stiReport.ReportName + ".pdf",
                        SystemFileName = stiReport.ReportName + ".pdf",
                        Extenstion = "pdf",
                        Data = pdfBytes,
                        FileSize = pdfBytes.Length,
                        xFieldId = Guid.Parse(arguments[1]),
                    };

                    var res = new xModuleFileService(context).Insert(file, isSaveChange,  transaction);

                    if (res.IsSucced)
                    {
                        return file.Id.ToString();
                    }
                    else
                        throw new Exception(res.Description);
                }
            }
            throw new Exception("قالب چاپی یافت نشد!");
        }
        /// <summary>
        /// StiPrint To base64 pdf
        /// </summary>
        /// <returns>Base64</returns>
        private static string xStiPDFBase64(xContext context, HttpContext httpContext, string[] arguments, bool isSystem, bool isSaveChange, IDbContextTransaction? transaction)
        {
            // Returns the PDF export of the stored report as Base64. The second argument, when
            // present, is passed to RegData.
            Guid guid;
            if (Guid.TryParse(arguments[0], out guid))
            {
                xPrintFormat? printFormat = new xPrintFormatService(context).GetById(guid);
                if (printFormat != null)
                {
                    Stimulsoft.Report.StiReport stiReport = new Stimulsoft.Report.StiReport();
                    stiReport.Load(printFormat.Data);

                    var result = xPrintFormatTool.RegData(stiReport, arguments.Length < 2 ? null : arguments[1], context, httpContext, isSystem ? GetReportType.System : GetReportType.Parser);

                    if (!result.IsSucced)
                        throw new Exception(result.Description);

                    Stimulsoft.Report.Export.StiPdfExportService export = new Stimulsoft.Report.Export.StiPdfExportService();
                    MemoryStream memoryStream = new MemoryStream();

                    export.ExportPdf(stiReport, memoryStream);

                    return Convert.ToBase64String(memoryStream.ToArray());
                }
            }

            throw new Exception("قالب چاپی یافت نشد!");
        }

        /// <summary>
        /// Get String From File
        /// </summary>
        /// <param name="arguments">fileId</param>
        /// <returns>File Content</returns>
        private static string xGetFormFile(xContext context, string[] arguments)
        {
            // Returns a stored file's bytes decoded as UTF-8 text, which suits text files such as
            // those written by xUploadFormFile. The id must parse and the file must exist.
            Guid fileId = Guid.Parse(arguments[0]);

            return Encoding.UTF8.GetString((new xModuleFileService(context).GetById(fileId))!.Data);
        }
        /// <summary>
        /// Get String Name File
        /// </summary>
        /// <param name="arguments">fileId</param>
        /// <returns>File Name</returns>
        private static string xGetFormFileName(xContext context, string[] arguments)
        {
            // Returns the stored original file name for the given id. The id must parse and the
            // file must exist.
            Guid fileId = Guid.Parse(arguments[0]);

            return new xModuleFileService(context).GetById(fileId)!.OrginalFileName;
        }
        /// <summary>
        /// Insert From File From Content
        /// </summary>
        /// <param name="arguments">arg1 = fileTitle,arg2 = fileContent,arg3 = fielId</param>
        /// <returns>FileId</returns>
        private static string xUploadFormFile(xContext context, string[] arguments, bool isSaveChange, IDbContextTransaction? transaction)
        {
            // Arguments are the file title, its text content and the owning field id. The content
            // is stored as UTF-8 bytes, and the size is the UTF-8 byte count rather than the
            // character count. The extension is whatever follows the last dot: notes.txt gives
            // txt, and a title with no dot uses the whole title.
            string fileTitle = arguments[0];
            string fileContent = arguments[1];
            Guid fieldId = Guid.Parse(arguments[2]);
            xModuleFile file = new xModuleFile()
            {
                Data = Encoding.UTF8.GetBytes(fileContent),
                xFieldId = fieldId,
                FileSize = Encoding.UTF8.GetByteCount(fileContent),
                OrginalFileName = fileTitle,
                SystemFileName = fileTitle,
                Extenstion = fileTitle.Split('.').Last(),
                Title = fileTitle
            };

            var res = new xModuleFileService(context).Insert(file,isSaveChange, transaction);
            if (!res.IsSucced)
                throw new Exception(res.Description);

            return file.Id.ToString();
        }

        /// <summary>
        /// Get Function
        /// </summary>
        private static string xGetFunction(HttpContext httpContext, xContext context, IDateConvertor dateConvertor, string[] arguments)
        {
            // Returns a value of the current website, the logged-in user or the clock, chosen by
            // the lowercase first argument. An unknown key gives an empty string, and the user
            // fields are empty when no one is logged in. asw collects the multi-value answers.
            string asw = "";
            switch (arguments[0].ToLower())
            {
                case "websiteguid": return xApp.currentxWebsite.Id.ToString();
                case "websitetitle": return xApp.currentxWebsite.Title;
                // bool.ToString gives True or False, which the comparisons in xIf still parse as
                // booleans.
                case "userislogin": return xSession.IsLogin(httpContext).ToString();
                case "userguid": return xSession.LoggedInUserGuid(httpContext).ToString();
                case "userfirstname": return (xSession.LoggedInUser(httpContext)?.FirstName) ?? "";
                case "userlastname": return (xSession.LoggedInUser(httpContext)?.LastName) ?? "";
                case "userfullname": return (xSession.LoggedInUser(httpContext)?.FullName) ?? "";
                case "username": return (xSession.LoggedInUser(httpContext)?.Username) ?? "";
                case "useremail": return (xSession.LoggedInUser(httpContext)?.Email) ?? "";
                case "usernationalid": return (xSession.LoggedInUser(httpContext)?.NationalId) ?? "";
                case "usermobile": return (xSession.LoggedInUser(httpContext)?.Mobile) ?? "";
                case "usergender": return (xSession.LoggedInUser(httpContext)?.Gender)?.ToString() ?? "";
                // Each cover id is wrapped in semicolons, so two covers give ;A;;B;. A search for
                // ;id; then cannot match a fragment of a longer id.
                case "usercoversguid": foreach (var Id in xSession.EnablexCoversId(httpContext)) { asw += $";{Id};"; } return asw;
                case "userpostsguid": foreach (var item in xSession.GetEnablexOrgPosts(httpContext)) { asw += $";{item.Id};"; } return asw;
                // A post id is returned only when the user has exactly one enabled post; with none
                // or several, the answer is empty.
                case "userpostguid": return xSession.GetEnablexOrgPosts(httpContext).Count == 1 ? xSession.GetEnablexOrgPosts(httpContext)[0].Id.ToString() : "";
                case "userunitsguid":
                    foreach (var item in xSession.GetEnablexOrgPosts(httpContext))
                    {
                        if (asw != "")
                            asw += ",";
                        // Gives one unit id per enabled post, comma-separated and queried post by
                        // post, so two posts in the same unit repeat that unit id.
                        asw += new xOrgPostService(context).Where(a => a.Id == item.Id).ToList(a => a.xOrgUnitId).First().ToString();
                    }
                    return asw;
                // The date answers are built from the current UTC time through the date convertor.
                // The utc keys below use fixed formats instead.
                case "today": return dateConvertor.ToText(DateTime.UtcNow);
                case "today-text": return dateConvertor.ToToFullText(DateTime.UtcNow);
                case "date": return dateConvertor.ToDateText(DateTime.UtcNow);
                case "year": return dateConvertor.ToDateYear(DateTime.UtcNow);
                case "season": return dateConvertor.ToDateSeason(DateTime.UtcNow);
                case "time": return dateConvertor.ToTimeText(DateTime.UtcNow);
                case "weeknu": return dateConvertor.ToWeekNu(DateTime.UtcNow); //شماره هفته سال
                case "utcnow": return DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
                case "utcdate": return DateTime.UtcNow.ToString("yyyy-MM-dd");
                case "utcyear": return DateTime.UtcNow.ToString("yyyy");
                case "utctime": return DateTime.UtcNow.ToString("HH:mm:ss");
            };

            return "";
        }

        /// <summary>
        /// Reads a query-string value of the current request by name, with surrounding quotes
        /// removed from the name. With one argument, a missing key gives an empty string. With two,
        /// the second argument is the fallback when the key is absent. Found values are encoded as
        /// in ToHtml, so they contain no parenthesis for the call pattern to match.
        /// </summary>
        private static string xQSFunction(HttpContext httpContext, string[] arguments)
        {
            if (arguments.Length == 1)
            {
                var v = httpContext.Request.Query[arguments[0].Trim('"')];
                return EncodeRequestValue(v.ToString());
            }
            else if (arguments.Length == 2)
            {
                string value;
                try
                {
                    var strval = httpContext.Request.Query[arguments[0].Trim('"')];
                    value = strval.Count > 0 ? EncodeRequestValue(strval.ToString()) : arguments[1].Trim('"');
                }
                catch (Exception)
                {
                    value = arguments[1].Trim('"');
                }
                return value;
            }

            return "";
        }

        #region IF Functions & Helpers
        /// <summary>
        /// Applies a comparison operator through IComparable.CompareTo. An operator it does not
        /// know yields false.
        /// </summary>
        private static bool Compare<T>(T a, T b, string @operator) where T : IComparable
        {
            switch (@operator)
            {
                case "==": return a.CompareTo(b) == 0;
                case "!=": return a.CompareTo(b) != 0;
                case "<=": return a.CompareTo(b) <= 0;
                case "<": return a.CompareTo(b) < 0;
                case ">=": return a.CompareTo(b) >= 0;
                case ">": return a.CompareTo(b) > 0;
                default: return false;
            }
        }
        /// <summary>
        /// Splits the condition at the operator and compares the two sides. It tries boolean, then
        /// number, then date, and finally plain string comparison, and each failed parse simply
        /// moves on to the next type. The order matters: 5 &lt; 10 is true as numbers but false as
        /// strings, because 5 sorts after 1.
        /// </summary>
        private static bool Compare(string condition, string @operator)
        {
            string[] args = condition.ToString().Split(new string[] { @operator }, StringSplitOptions.None);

            // Spaces, newlines and quotes are trimmed from both sides, so "abc" == abc compares
            // equal.
            args[0] = args[0].Trim(' ', '\n', '"');
            args[1] = args[1].Trim(' ', '\n', '"');

            //try 
            try { return Compare(bool.Parse(args[0]), bool.Parse(args[1]), @operator); } catch { }
            try { return Compare(Convert.ToDouble(args[0]), Convert.ToDouble(args[1]), @operator); } catch { }
            try { return Compare(Convert.ToDateTime(args[0]), Convert.ToDateTime(args[1]), @operator); } catch { }
            //default string
            return Compare(args[0], args[1], @operator);
        }

        /// <summary>
        /// Arguments are the condition, the value when true and the value when false. Operators are
        /// searched in the order ==, !=, &lt;=, &lt;, &gt;=, &gt;, so &lt;= is found before a plain
        /// &lt; could split it. With no operator, the condition counts as true only when it parses
        /// as the boolean true. A missing branch returns the literal text true or false. Example:
        /// xIf(3 &gt; 2, yes, no) returns yes, and xIf(abc) returns false.
        /// </summary>
        private static string xIfFunctions(string[] arguments) //[bool,true,false]
        {
            bool ans = false;

            if (arguments[0].Contains("=="))
            {
                ans = Compare(arguments[0], "==");
            }
            else if (arguments[0].Contains("!="))
            {
                ans = Compare(arguments[0], "!=");
            }
            else if (arguments[0].Contains("<="))
            {
                ans = Compare(arguments[0], "<=");
            }
            else if (arguments[0].Contains("<"))
            {
                ans = Compare(arguments[0], "<");
            }
            else if (arguments[0].Contains(">="))
            {
                ans = Compare(arguments[0], ">=");
            }
            else if (arguments[0].Contains(">"))
            {
                ans = Compare(arguments[0], ">");
            }
            else if (bool.TryParse(arguments[0], out _))
            {
                ans = bool.Parse(arguments[0]);
            }

            if (!ans)
            {// ans == false
                if (arguments.Length >= 3)
                    return arguments[2]!; // A3
                else
                    return "false";
            }
            else
            { // == true
                if (arguments.Length >= 2)
                    return arguments[1]!; // A2
                else
                    return "true";
            }
        }
        /// <summary>
        /// Compares the first argument with each case at odd positions and returns the value after
        /// the first exact, case-sensitive match. An even total count means the last argument is a
        /// default. An odd count means there is none, and no match gives an empty string. Example:
        /// xSwitch(b, a, 1, b, 2, 0) returns 2, and xSwitch(c, a, 1) returns an empty string.
        /// </summary>
        private static string xSwitchFunctions(string[] arguments)
        {
            // Check each condition and its corresponding value
            for (int i = 1; i < arguments.Length - 1; i += 2)
            {
                if (arguments[i] == arguments[0])
                {
                    return arguments[i + 1];
                }
            }

            // If the number of arguments is odd, there is no default value
            if (arguments.Length % 2 != 0)
            {
                return "";
            }

            // Find the default value
            return arguments.Last()!;
        }
        /// <summary>
        /// Throws with the second argument as the message when the condition holds, using xIf with
        /// explicit true and false branches to evaluate it. ProcessInput logs the error; with
        /// SkipOnError it just blanks the call, and only with SkipOnError off does the message stop
        /// evaluation.
        /// </summary>
        private static string xErrorIf(string[] arguments)
        {
            if (xIfFunctions(new string[] { arguments[0], "true", "false" }) == "true")
            {
                throw new Exception(arguments[1]);
            }
            else
                return "";
        }
        /// <summary>
        /// Each argument is a separate condition evaluated by xIf, and the first false one ends the
        /// check. A call with no arguments still gets one empty condition from GetArguments, which
        /// counts as false.
        /// </summary>
        private static string xAndFunctions(string[] arguments)
        {
            foreach (var item in arguments)
            {
                if (xIfFunctions(new string[] { item, "true", "false" }) == "false")
                {
                    return "false";
                }
            }
            return "true";
        }
        /// <summary>
        /// Returns true at the first condition that holds. An empty call gives false.
        /// </summary>
        private static string xOrFunctions(string[] arguments)
        {
            foreach (var item in arguments)
            {
                if (xIfFunctions(new string[] { item, "true", "false" }) == "true")
                {
                    return "true";
                }
            }
            return "false";
        }
        /// <summary>
        /// Inverts one condition. Anything xIf does not treat as true, including text that is not a
        /// comparison or a boolean, becomes true.
        /// </summary>
        private static string xNotFunctions(string[] arguments)
        {
            if (xIfFunctions(new string[] { arguments[0], "true", "false" }) == "true")
            {
                return "false";
            }
            return "true";
        }
        #endregion

        /// <summary>
        /// Returns the insert link of the report with the given id, fetched as the Parser report
        /// type with assigned columns and no filter. A missing report or a failed query throws.
        /// </summary>
        private static string xInsertLinkReport(string[] arguments, xContext context, IDateConvertor dateConvertor, HttpContext httpContext)
        {
            Guid reportId = Guid.Parse(arguments[0]);


            xResult result = xReportTool.GetReport(dateConvertor, context, reportId, GetReportType.Parser, "", true, "", "", 0, 0, null, httpContext);


            if (result.IsSucced)
            {
                xReportServiceDataHelper data = (xReportServiceDataHelper)result.Data!;

                if (data.report == null)
                    throw new ArgumentException($"Report \"{arguments[0]}\" was not found");

                return data.insertLink;
            }
            else
                throw new Exception($"Get data from report \"{arguments[0]}\" failed: {result.Description}");
        }

        /// <summary>
        /// Runs a report and keeps its single row under a model name for xGetModel. Arguments are
        /// the model name, the report id, select fields separated by spaces, the assigned-columns
        /// flag and a where clause. Report variable name and value pairs follow from the sixth
        /// argument on. Example: select fields a b c are passed to the report as a, b, c.
        /// </summary>
        private static string xSetModel(string[] arguments, bool isSystem, xContext context, IDateConvertor dateConvertor, ref Dictionary<string, object> dicVar, HttpContext httpContext)
        {
            string modelname = arguments[0];

            Guid reportId = Guid.Parse(arguments[1]);
            string SFs = string.Join(", ", arguments[2].Split(" "));
            bool withAssignedColumns = bool.Parse(arguments[3]);
            string where = arguments[4];

            Dictionary<string, string> reportVariables = new();
            // Pairs are read two at a time, so a trailing name without a value is ignored.
            if (arguments.Length > 4)
            {
                for (int i = 5; i < arguments.Length - 1; i += 2)
                {
                    reportVariables.Add(arguments[i], arguments[i + 1]);
                }
            }

            // isSystem selects the System report type instead of Parser.
            xResult result = xReportTool.GetReport(dateConvertor, context, reportId, isSystem ? GetReportType.System : GetReportType.Parser, SFs, withAssignedColumns, where, "", 0, 0, reportVariables, httpContext);

            if (result.IsSucced)
            {
                xReportServiceDataHelper data = (xReportServiceDataHelper)result.Data!;

                // Exactly one row is stored. No row stores nothing, so xGetModel later returns an
                // empty string, and several rows throw. Storing the same model name twice in one
                // pass makes Add throw.
                if (data.dataTable.Rows.Count == 1)
                {
                    // Add the model with name arguments[0] and value from the report data
                    dicVar.Add(arguments[0], data.dataTable.Rows[0]);
                }
                else if (data.dataTable.Rows.Count > 1)
                {
                    throw new Exception($"Multiple records found for report \"{reportId}\" — expected a single record");
                }

                return "";
            }
            else
                throw new Exception($"Get data from report \"{arguments[0]}\" failed: {result.Description}");
        }
        /// <summary>
        /// Value of a column of the row that xSetModel stored; "" when xSetModel found no row
        /// </summary>
        /// <param name="arguments">arg1 = model name, arg2 = column name</param>
        private static string xGetModel(string[] arguments, Dictionary<string, object> dicVar, xContext context, HttpContext httpContext)
        {
            // The stored object is cast to DataRow, so the name must have been set by xSetModel
            // rather than by xSetVar or xSetArray. A database null reads as an empty string.
            if (!dicVar.TryGetValue(arguments[0], out object? model))
                return "";

            return ((DataRow)model)[arguments[1]].ToString() ?? "";
        }

        /// <summary>
        /// Renders a row template once per report row and joins the results. Arguments are the
        /// report id, space-separated select fields, the assigned-columns flag, the template,
        /// where, order by, page size and page number, followed by variable name and value pairs.
        /// isSystem decides between the System and Parser report types. No data gives an empty
        /// string.
        /// </summary>
        private static string xListFunction(string[] arguments, bool isSystem, xContext context, IDateConvertor dateConvertor, HttpContext httpContext)
        {
            #region Report data
            Guid reportId = Guid.Parse(arguments[0].Trim('"'));
            string SFs = string.Join(", ", arguments[1].Split(" "));
            bool withAssignedColumns = bool.Parse(arguments[2]);
            // Any call written inside the template has already been evaluated before this function
            // runs, because the pattern only matches calls without nested parentheses, so such
            // calls cannot see row values. The rendered output is scanned again afterwards, like
            // any other result.
            string rowTemplate = arguments[3];
            string where = arguments[4];
            string orderby = arguments[5];
            int pageSize = int.Parse(arguments[6]);
            int pageNumber = int.Parse(arguments[7]);

            Dictionary<string, string> reportVariables = new();
            if (arguments.Length > 8)
            {
                for (int i = 8; i < arguments.Length - 1; i += 2)
                {
                    reportVariables.Add(arguments[i], arguments[i + 1]);
                }
            }

            // GetReport takes the page number before the page size, the reverse of the argument
            // order of this function.
            xReportServiceDataHelper ReportData = (xReportServiceDataHelper)xReportTool.GetReport(dateConvertor, context, reportId, isSystem ? GetReportType.System : GetReportType.Parser, SFs, withAssignedColumns, where, orderby, pageNumber, pageSize, reportVariables, httpContext).Data!;
            #endregion

            string ResultForEachRow = "";

            if (ReportData != null)
                if (ReportData.dataTable != null)
                {

                    #region  create list with for 
                    if (ReportData.dataTable.Rows.Count > 0)
                    {
                        for (int i = 0; i < ReportData.dataTable.Rows.Count; i++)
                        {
                            #region Make Argument anv replace in result argument
                            // {__i__}, {__row_num__} and {__row__} all become the zero-based row
                            // index, and {column} becomes that column's value. Column placeholders
                            // are matched in lower case and Replace is case-sensitive, so the
                            // template must write column names in lower case. Example:
                            // <li>{__i__}:{name}</li> over two rows gives
                            // <li>0:first</li><li>1:second</li>.
                            string Result = rowTemplate;

                            Result = Result.Replace("{__i__}", i.ToString());
                            Result = Result.Replace("{__row_num__}", i.ToString());
                            Result = Result.Replace("{__row__}", i.ToString());

                            foreach (DataColumn item in ReportData.dataTable.Columns)
                            {
                                Result = Result.Replace("{" + item.ColumnName.ToLower() + "}", ReportData.dataTable.Rows[i][item.ColumnName].ToString());
                            }
                            #endregion

                            ResultForEachRow += Result;
                        }
                    }
                    #endregion
                }

            return ResultForEachRow;
        }
        /// example
        /// ListValue(
        /// "845E7484-A77C-4EE8-B710-5EE547B852C5",
        /// "C909108E-34A1-4BDD-8CDC-8F97255F5F0A",
        /// "BFFA4A65-C51E-4C72-8154-032E104203F2"
        /// )
        private static string xListValue(string[] arguments, xContext context)
        {
            string result = "";
            foreach (var argument in arguments)
            {
                result += result.IsNullOrEmpty() ? "" : ",";
                result += new xListItemService(context).FirstOrDefault(a => a.Id == Guid.Parse(argument))?.Value;
            }
            return result;
        }
        /// example
        /// ListTitle(
        /// "845E7484-A77C-4EE8-B710-5EE547B852C5",
        /// "C909108E-34A1-4BDD-8CDC-8F97255F5F0A",
        /// "BFFA4A65-C51E-4C72-8154-032E104203F2"
        /// )
        private static string xListTitle(string[] arguments, xContext context)
        {
            string result = "";
            foreach (var argument in arguments)
            {
                result += result.IsNullOrEmpty() ? "" : ",";
                result += new xListItemService(context).FirstOrDefault(a => a.Id == Guid.Parse(argument))?.Title;
            }
            return result;
        }

        /// <summary>
        /// Answers True or False. With only a group name, it checks the groups held in the session.
        /// With a cover id as second argument, it checks the database. A personal cover matches
        /// memberships of its person or memberships open to all people. A post-based cover matches
        /// memberships of its post, unit, category or organisation. The membership and the group
        /// must both be enabled, and the group name must match exactly.
        /// </summary>
        private static string xIsInGroup(string[] arguments, xContext context, HttpContext httpContext)
        {
            if (arguments.Length < 2)
            {
                return
                    xSession.GetxGroups(httpContext)
                        .Any(a => a.Name == arguments[0])
                        .ToString();
            }

            // The projection reads the post's unit, category and organisation ids and leaves them
            // null for a cover without a post. First requires the cover to exist.
            var cover = new xCoverService(context)
                .Where(a => a.Id == Guid.Parse(arguments[1]))
                .ToList(a => new { a.Type, a.xPeopleId, a.xOrgPostId, xOrgUnitId = a.xOrgPost == null ? (Guid?)null : (Guid?)a.xOrgPost.xOrgUnitId, xOrgCategoryId = a.xOrgPost == null ? (Guid?)null : (Guid?)a.xOrgPost.xOrgCategoryId, xOrgId = a.xOrgPost == null ? (Guid?)null : (Guid?)a.xOrgPost.xOrgUnit.xOrgId })
                .First();

            var ids = new HashSet<Guid>();
            if (cover.Type == xCoverType.Personnal)
            {
                return
                    new xInGroupService(context)
                        .Any(a => a.xGroup.Name == arguments[0] && a.IsEnable == true && a.xGroup.IsEnable == true &&
                         (a.Type == xInGroupType.AllxPeople || a.xId == cover.xPeopleId)
                        ).ToString();
            }
            else
            {
                return
                    new xInGroupService(context)
                        .Any(a => a.xGroup.Name == arguments[0] && a.IsEnable == true && a.xGroup.IsEnable == true && (
                        a.xId == cover.xOrgPostId
                        || a.xId == cover.xOrgUnitId
                        || a.xId == cover.xOrgCategoryId
                        || a.xId == cover.xOrgId
                        )
                        ).ToString();
            }
        }

        /// <summary>
        /// For each argument that parses as a post id, adds the id of one active cover of that
        /// post, one whose IsEnd is false. Arguments that are not Guids are skipped without adding
        /// a comma, while a post with no active cover still adds its comma.
        /// </summary>
        private static string xGetCoverOfPost(string[] arguments, xContext context)
        {
            string result = "";
            foreach (var argument in arguments)
            {
                Guid postId = Defaults.Guid;
                if (Guid.TryParse(argument, out postId))
                {
                    result += result.IsNullOrEmpty() ? "" : ",";
                    result += new xCoverService(context).FirstOrDefault(a => a.IsEnd == false && a.xOrgPostId == postId)?.Id;
                }
            }
            return result;
        }
        /// <summary>
        /// Works like xGetCoverOfPost but matches active personal covers of a person.
        /// </summary>
        private static string xGetCoverOfPeople(string[] arguments, xContext context)
        {
            string result = "";
            foreach (var argument in arguments)
            {
                Guid peopleId = Defaults.Guid;
                if (Guid.TryParse(argument, out peopleId))
                {
                    result += result.IsNullOrEmpty() ? "" : ",";
                    result += new xCoverService(context).FirstOrDefault(a => a.IsEnd == false && a.Type == xCoverType.Personnal && a.xPeopleId == peopleId)?.Id;
                }
            }
            return result;
        }

        /// <summary>
        /// Follows each cover to its post's unit and returns the manager post of that unit. Blank
        /// arguments are skipped, and the results are comma-separated in argument order.
        /// </summary>
        private static string xManagerOfCover(string[] arguments, xContext context)
        {
            var result = "";
            foreach (var argument in arguments)
            {
                if (!argument.Trim().IsNullOrEmpty())
                {
                    result += result.IsNullOrEmpty() ? "" : ",";
                    // The cover is matched by comparing its id as text with the argument. The post
                    // and unit are loaded through Include so that the unit id can be reached.
                    var unitId = new xCoverService(context).Where(a => a.Id.ToString() == argument).Include("xOrgPost.xOrgUnit").FirstOrDefault()?.xOrgPost?.xOrgUnit?.Id;
                    result += new xOrgPostService(context).FirstOrDefault(a => a.IsManager == true && a.xOrgUnitId == unitId)?.Id;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns, for each unit id, the id of the first manager post in that unit. Every
        /// non-blank argument must be a Guid.
        /// </summary>
        private static string xManagerOfUnit(string[] arguments, xContext context)
        {
            var result = "";
            foreach (var argument in arguments)
            {
                if (!argument.Trim().IsNullOrEmpty())
                {
                    result += result.IsNullOrEmpty() ? "" : ",";
                    result += new xOrgPostService(context).Where(a => a.IsManager == true && a.xOrgUnitId == new Guid(argument)).ToList(a => a.Id).FirstOrDefault();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns each unit's parent id, or the unit's own id when it has no parent, so a
        /// top-level unit maps to itself.
        /// </summary>
        private static string xParentOfUnit(string[] arguments, xContext context)
        {
            var result = "";

            foreach (var argument in arguments)
            {
                if (!argument.Trim().IsNullOrEmpty())
                {
                    result += result.IsNullOrEmpty() ? "" : ",";
                    var info = new xOrgUnitService(context).Where(a => a.Id == new Guid(argument)).ToList(a => new { a.Id, a.xParentId }).FirstOrDefault();
                    result += info.xParentId == null ? info.Id : info.xParentId;
                }
            }
            return result;

        }

        /// <summary>
        /// Returns the person id of each cover, comma-separated in argument order.
        /// </summary>
        private static string xPeopleOfCover(string[] arguments, xContext context)
        {
            var result = "";
            foreach (var argument in arguments)
            {
                result += result.IsNullOrEmpty() ? "" : ",";
                result += new xCoverService(context).Where(a => a.Id.ToString() == argument).ToList(a => a.xPeopleId).FirstOrDefault();
            }
            return result;
        }
        /// <summary>
        /// Returns a person id only when exactly one person has the national id; none or several
        /// give an empty slot between commas.
        /// </summary>
        private static string xPeopleOfNationalId(string[] arguments, xContext context)
        {
            var result = "";
            foreach (var argument in arguments)
            {
                result += result.IsNullOrEmpty() ? "" : ",";
                var data = new xPeopleService(context).Where(a => a.NationalId == argument).ToList(a => a.Id);
                result += (data != null && data.Count == 1 ? data[0].ToString() : "");
            }
            return result;
        }
        /// <summary>
        /// Applies the same rule to posts by code: exactly one match gives its id, otherwise the
        /// slot is empty.
        /// </summary>
        private static string xPostOfCode(string[] arguments, xContext context)
        {
            var result = "";
            foreach (var argument in arguments)
            {
                result += result.IsNullOrEmpty() ? "" : ",";
                var data = new xOrgPostService(context).Where(a => a.Code == argument).ToList(a => a.Id);
                result += (data != null && data.Count == 1 ? data[0].ToString() : "");
            }
            return result;
        }
        /// <summary>
        /// Returns the post id of each cover. The functions below return fields of posts, or of the
        /// people behind covers, in the same comma-joined form.
        /// </summary>
        private static string xPostOfCover(string[] arguments, xContext context)
        {
            var result = "";
            foreach (var argument in arguments)
            {
                result += result.IsNullOrEmpty() ? "" : ",";
                result += new xCoverService(context).Where(a => a.Id.ToString() == argument).ToList(a => a.xOrgPostId).FirstOrDefault();
            }
            return result;
        }
        /// <summary>
        /// Organisational title of each post id, matched by comparing the id as text.
        /// </summary>
        private static string xNameOfPost(string[] arguments, xContext context)
        {
            string result = "";
            foreach (var argument in arguments)
            {
                result += result.IsNullOrEmpty() ? "" : ",";
                result += new xOrgPostService(context).Where(a => a.Id.ToString() == argument).ToList(a => a.OrganizationalTitle).FirstOrDefault();
            }
            return result;
        }
        /// <summary>
        /// Respectful title of each post id, matched the same way.
        /// </summary>
        private static string xResNameOfPost(string[] arguments, xContext context)
        {
            string result = "";
            foreach (var argument in arguments)
            {
                result += result.IsNullOrEmpty() ? "" : ",";
                result += new xOrgPostService(context).Where(a => a.Id.ToString() == argument).ToList(a => a.RespectfulTitle).FirstOrDefault();
            }
            return result;
        }
        /// <summary>
        /// Code of each post id.
        /// </summary>
        private static string xCodeOfPost(string[] arguments, xContext context)
        {
            string result = "";
            foreach (var argument in arguments)
            {
                result += result.IsNullOrEmpty() ? "" : ",";
                result += new xOrgPostService(context).Where(a => a.Id.ToString() == argument).ToList(a => a.Code).FirstOrDefault();
            }
            return result;
        }
        /// <summary>
        /// Mobile number of the person behind each cover.
        /// </summary>
        private static string xMobileOfCover(string[] arguments, xContext context)
        {
            string result = "";
            foreach (var argument in arguments)
            {
                result += result.IsNullOrEmpty() ? "" : ",";
                result += new xCoverService(context).Where(a => a.Id.ToString() == argument).ToList(a => a.xPeople.Mobile).FirstOrDefault();
            }
            return result;
        }
        /// <summary>
        /// First name of the person behind each cover.
        /// </summary>
        private static string xFirstNameOfCover(string[] arguments, xContext context)
        {
            string result = "";
            foreach (var argument in arguments)
            {
                result += result.IsNullOrEmpty() ? "" : ",";
                result += new xCoverService(context).Where(a => a.Id.ToString() == argument).ToList(a => a.xPeople.FirstName).FirstOrDefault();
            }
            return result;
        }
        /// <summary>
        /// Last name of the person behind each cover.
        /// </summary>
        private static string xLastNameOfCover(string[] arguments, xContext context)
        {
            string result = "";
            foreach (var argument in arguments)
            {
                result += result.IsNullOrEmpty() ? "" : ",";
                result += new xCoverService(context).Where(a => a.Id.ToString() == argument).ToList(a => a.xPeople.LastName).FirstOrDefault();
            }
            return result;
        }
        /// <summary>
        /// Full name of the person behind each cover.
        /// </summary>
        private static string xNameOfCover(string[] arguments, xContext context)
        {
            string result = "";
            foreach (var argument in arguments)
            {
                result += result.IsNullOrEmpty() ? "" : ",";
                result += new xCoverService(context).Where(a => a.Id.ToString() == argument).ToList(a => a.xPeople.FullName).FirstOrDefault();
            }
            return result;
        }
        /// <summary>
        /// Gives the same answer as xNameOfCover, which already reads FullName.
        /// </summary>
        private static string xFullNameOfCover(string[] arguments, xContext context)
        {
            return xNameOfCover(arguments, context);
        }

        /// <summary>
        /// Creates an enabled, non-admin person. Arguments, in order, are first name, last name,
        /// gender, national id, mobile, email, username and password. The password is checked by
        /// xPeopleTool.ValidatePassword before being hashed with a fresh salt, and a rejected
        /// password throws with the validator's description. Returns the new person's id.
        /// </summary>
        private static string xInsertPeople(string[] arguments, xContext context, bool isSaveChange, IDbContextTransaction? transaction)
        {
            string salt;
            var vp = xPeopleTool.ValidatePassword(arguments[7]);
            if (!vp.IsSucced)
            {
                throw new ArgumentException(vp.Description);
            }
            string password = xPassword.GetHashOf(arguments[7], out salt);

            // Gender comes from the first letter: f or F means female, any other non-empty text
            // means male, and empty leaves it unset. Example: Female and f give female, while Male
            // and x give male.
            xPeople people = new xPeople()
            {
                FirstName = arguments[0],
                LastName = arguments[1],
                Gender = arguments[2].IsNullOrEmpty() ? null : (arguments[2].ToLower()[0] == 'f' ? xPeopleGender.Female : xPeopleGender.Male),
                NationalId = arguments[3],
                Mobile = arguments[4],
                Email = arguments[5],
                Username = arguments[6],
                Password = password,
                PasswordSalt = salt,
                LastPasswordChanged = DateTime.UtcNow,
                IsEnable = true,
                IsAdmin = false
            };

            xResult result = new xPeopleService(context).Insert(people, isSaveChange, transaction);
            if (!result.IsSucced)
            {
                throw new Exception(result.Description);
            }

            return people.Id.ToString();
        }
        /// <summary>
        /// Overwrites the basic fields of an existing person. Arguments are id, first name, last
        /// name, gender, national id, mobile, email and username, then optionally a Base64 profile
        /// image, the current password and a new password. Empty optional values leave the image
        /// and the password as they are.
        /// </summary>
        private static string xUpdatePeople(string[] arguments, xContext context, bool isSaveChange, IDbContextTransaction? transaction)
        {
            var people = new xPeopleService(context).GetById(new Guid(arguments[0]))!;
            people.FirstName = arguments[1];
            people.LastName = arguments[2];
            people.Gender = string.IsNullOrEmpty(arguments[3]) ? null : (arguments[3].ToLower()[0] == 'f' ? xPeopleGender.Female : xPeopleGender.Male);
            people.NationalId = arguments[4];
            people.Mobile = arguments[5];
            people.Email = arguments[6];
            people.Username = arguments[7];


            if (arguments.Length >= 9)
                if (!arguments[8].IsNullOrEmpty())
                    people.ProfileImage = Convert.FromBase64String(arguments[8]);

            // The password changes only when a new one is given and either the current one
            // verifies, or the person has no password and none was given. && binds tighter than
            // ||, so the test reads (no stored password and none given) or verified. A wrong
            // current password throws with a fixed message.
            if (arguments.Length >= 11)
                if (!arguments[10].IsNullOrEmpty())
                    if (people.Password.IsNullOrEmpty() && arguments[9].IsNullOrEmpty() || xPassword.VerifyPassword(arguments[9], people.Password!, people.PasswordSalt!))
                    {
                        var vp = xPeopleTool.ValidatePassword(arguments[10]);
                        if (!vp.IsSucced)
                        {
                            throw new ArgumentException(vp.Description);
                        }
                        string salt;
                        string password = xPassword.GetHashOf(arguments[10], out salt);
                        people.Password = password;
                        people.PasswordSalt = salt;
                        people.LastPasswordChanged = DateTime.UtcNow;
                    }
                    else
                    {
                        throw new Exception("رمز عبور قبلی نامعتبر است.");
                    }

            var result = new xPeopleService(context).Update(people, isSaveChange, transaction);
            if (!result.IsSucced)
            {
                throw new Exception(result.Description);
            }

            return "";
        }
        /// <summary>
        /// Takes name and value pairs in any order, such as mobile, 555, firstname, X. It updates
        /// the person found by mobile or national id, or creates a new one, writing only the keys
        /// present. Returns the person's id.
        /// </summary>
        private static string xInsertOrUpdatePeople(string[] arguments, xContext context, bool isSaveChange, IDbContextTransaction? transaction)
        {
            // Keys sit at even positions and are lowercased. Odd positions become null, so IndexOf
            // never finds a value that happens to equal a key name, and a key's value is at the
            // next index.
            var argumentsToLowerList = arguments.Select((a, i) => i % 2 == 0 ? a.ToLower() : null).ToList();
            int mobileIndex = argumentsToLowerList.IndexOf("mobile"), nationalIdIndex = argumentsToLowerList.IndexOf("nationalid");

            // An existing person is chosen when either given identifier matches. When neither key
            // is present the query matches nothing, and a new person is created.
            var people = new xPeopleService(context).Where(a => (mobileIndex != -1 && a.Mobile == arguments[mobileIndex + 1]) || (nationalIdIndex != -1 && a.NationalId == arguments[nationalIdIndex + 1])).FirstOrDefault();

            bool isNew = false;
            if (people == null)
            {
                people = new();
                isNew = true;
            }

            int index;
            if ((index = argumentsToLowerList.IndexOf("firstname")) != -1)
                people.FirstName = arguments[index + 1];

            if ((index = argumentsToLowerList.IndexOf("lastname")) != -1)
                people.LastName = arguments[index + 1];

            if ((index = argumentsToLowerList.IndexOf("gender")) != -1)
                people.Gender = arguments[index + 1].IsNullOrEmpty() ? null : (arguments[index + 1].ToLower()[0] == 'f' ? xPeopleGender.Female : xPeopleGender.Male);

            if ((index = argumentsToLowerList.IndexOf("nationalid")) != -1)
                people.NationalId = arguments[index + 1];

            if ((index = argumentsToLowerList.IndexOf("mobile")) != -1)
                people.Mobile = arguments[index + 1];

            if ((index = argumentsToLowerList.IndexOf("email")) != -1)
                people.Email = arguments[index + 1];

            if ((index = argumentsToLowerList.IndexOf("username")) != -1)
                people.Username = arguments[index + 1];

            if ((index = argumentsToLowerList.IndexOf("profileimage")) != -1)
                people.ProfileImage = Convert.FromBase64String(arguments[index + 1]);

            if ((index = argumentsToLowerList.IndexOf("password")) != -1)
            {
                int lastPasswordIndex = argumentsToLowerList.IndexOf("lastpassword");
                // lastpassword is checked only when it is supplied and the person already has a
                // password. The new password is then validated and hashed as in xInsertPeople.
                if (lastPasswordIndex != -1)
                    if (people.Password != null && !xPassword.VerifyPassword(arguments[lastPasswordIndex + 1], people.Password, people.PasswordSalt!))
                    {
                        throw new Exception("رمز عبور قبلی نامعتبر است.");
                    }

                var vp = xPeopleTool.ValidatePassword(arguments[index + 1]);
                if (!vp.IsSucced)
                {
                    throw new ArgumentException(vp.Description);
                }
                string salt;
                string password = xPassword.GetHashOf(arguments[index + 1], out salt);
                people.Password = password;
                people.PasswordSalt = salt;
                people.LastPasswordChanged = DateTime.UtcNow;
            }

            xResult result;
            if (isNew)
            {
                result = new xPeopleService(context).Insert(people, isSaveChange, transaction);
            }
            else
            {
                result = new xPeopleService(context).Update(people, isSaveChange, transaction);
            }
            if (!result.IsSucced)
            {
                throw new Exception(result.Description);
            }
            return people.Id.ToString();
        }
        /// <summary>
        /// Arguments are the organisational title, respectful title, unit id, category id, person
        /// id and an optional code. The new post is enabled and is not a manager.
        /// </summary>
        private static string xInsertPost(string[] arguments, xContext context, bool isSaveChange, IDbContextTransaction? transaction)
        {
            var unit = new xOrgUnitService(context).Where(a => a.Id == Guid.Parse(arguments[2])).Include("xOrg").FirstOrDefault()!;
            // Without a sixth argument, the code is the organisation code, then the unit code,
            // then the unit's current post count as four digits. Example: organisation 10, unit 05
            // and three existing posts give 10050003.
            xOrgPost post = new xOrgPost()
            {
                Code = arguments.Length == 6 ? arguments[5] : unit.xOrg.Code + unit.Code + new xOrgPostService(context).Where(a => a.xOrgUnitId == unit.Id).Count().ToString("0000"),
                IsManager = false,
                IsEnable = true,
                OrganizationalTitle = arguments[0],
                RespectfulTitle = arguments[1],
                xOrgCategoryId = Guid.Parse(arguments[3]),
                xOrgUnitId = unit.Id,
                xPeopleId = Guid.Parse(arguments[4]),
            };
            xResult result = new xOrgPostService(context).Insert(post, isSaveChange, transaction);
            if (!result.IsSucced)
                throw new Exception(result.Description);

            return post.Id.ToString();
        }
        /// <summary>
        /// Arguments are post id, organisational title, respectful title, unit id, category id,
        /// person id and an optional code; here the unit comes before the category. An empty
        /// argument keeps the current value. The code changes only when a seventh argument exists.
        /// </summary>
        private static string xUpdatePost(string[] arguments, xContext context, bool isSaveChange, IDbContextTransaction? transaction)
        {
            var post = new xOrgPostService(context).Where(a => a.Id == Guid.Parse(arguments[0])).FirstOrDefault()!;

            post.Code = arguments.Length == 7 ? arguments[6] : post.Code;
            post.OrganizationalTitle = (arguments[1].IsNullOrEmpty() ? post.OrganizationalTitle : arguments[1]);
            post.RespectfulTitle = (arguments[2].IsNullOrEmpty() ? post.RespectfulTitle : arguments[2]);
            post.xOrgCategoryId = (arguments[4].IsNullOrEmpty() ? post.xOrgCategoryId : Guid.Parse(arguments[4]));
            post.xOrgUnitId = (arguments[3].IsNullOrEmpty() ? post.xOrgUnitId : Guid.Parse(arguments[3]));
            post.xPeopleId = (arguments[5].IsNullOrEmpty() ? post.xPeopleId : Guid.Parse(arguments[5]));

            var result = new xOrgPostService(context).Update(post, isSaveChange, transaction);
            if (!result.IsSucced)
                throw new Exception(result.Description);

            return "";
        }
        /// <summary>
        /// Takes name and value pairs as xInsertOrUpdatePeople does. An existing post is looked up
        /// only when both code and orgunitid are given; otherwise a new post is created. The
        /// recognised keys are code, orgtitle, restitle, orgunitid, orgcatid, peopleid, ismanager
        /// and isenable, and their Guid and bool values must parse.
        /// </summary>
        private static string xInsertOrUpdatePost(string[] arguments, xContext context, bool isSaveChange, IDbContextTransaction? transaction)
        {
            var argumentsToLowerList = arguments.Select((a, i) => i % 2 == 0 ? a.ToLower() : null).ToList();
            int codeIndex = argumentsToLowerList.IndexOf("code"), unitIndex = argumentsToLowerList.IndexOf("orgunitid");

            var post = codeIndex == -1 || unitIndex == -1 ? null : new xOrgPostService(context).Where(a => a.Code == arguments[codeIndex + 1] && a.xOrgUnitId == Guid.Parse(arguments[unitIndex + 1])).FirstOrDefault();

            bool isNew = false;
            if (post == null)
            {
                post = new();
                isNew = true;
            }

            int index;

            if ((index = argumentsToLowerList.IndexOf("code")) != -1)
                post.Code = arguments[index + 1];

            if ((index = argumentsToLowerList.IndexOf("orgtitle")) != -1)
                post.OrganizationalTitle = arguments[index + 1];

            if ((index = argumentsToLowerList.IndexOf("restitle")) != -1)
                post.RespectfulTitle = arguments[index + 1];

            if ((index = argumentsToLowerList.IndexOf("orgunitid")) != -1)
                post.xOrgUnitId = Guid.Parse(arguments[index + 1]);

            if ((index = argumentsToLowerList.IndexOf("orgcatid")) != -1)
                post.xOrgCategoryId = Guid.Parse(arguments[index + 1]);

            if ((index = argumentsToLowerList.IndexOf("peopleid")) != -1)
                post.xPeopleId = Guid.Parse(arguments[index + 1]);

            if ((index = argumentsToLowerList.IndexOf("ismanager")) != -1)
                post.IsManager = bool.Parse(arguments[index + 1]);

            if ((index = argumentsToLowerList.IndexOf("isenable")) != -1)
                post.IsEnable = bool.Parse(arguments[index + 1]);


            xResult result;
            if (isNew)
            {
                result = new xOrgPostService(context).Insert(post, isSaveChange, transaction);
            }
            else
            {
                result = new xOrgPostService(context).Update(post, isSaveChange, transaction);
            }

            if (!result.IsSucced)
            {
                throw new Exception(result.Description);
            }
            return post.Id.ToString();
        }

        /// <summary>
        /// Inserts a row into a dynamic form, registers it as a form entry of a cover, then fills
        /// any indicator fields. Arguments are the form as prefix_name, the cover id, then column
        /// name and value pairs. Returns the new row id.
        /// </summary>
        private static string xInsertForm(string[] arguments, IDateConvertor dateConvertor, HttpContext httpContext, xContext context, bool isSaveChange, IDbContextTransaction? transaction)
        {
            xForm form = new xFormService(context).FirstOrDefault(a => a.Prefix + "_" + a.Name == arguments[0])!;

            Dictionary<string, string> args = new Dictionary<string, string>();
            // Pairs begin at the third argument. Column names are passed as written, and a
            // repeated column name makes Add throw.
            for (int i = 2; i < arguments.Length; i += 2)
            {
                args.Add(arguments[i], arguments[i + 1]);
            }

            var result = xDynamicFormService.Insert(context, form, args,false,isSaveChange, transaction);

            if (!result.IsSucced)
            {
                throw new Exception(result.Description);
            }

            Guid entryId = (Guid)result.Data!;

            // The form entry id is generated here so that it can be given to the indicators
            // created below.
            Guid formEntryId = Guid.NewGuid();
            #region Add Form Entries
            result = new xFormEntryService(context).Insert(new xFormEntry()
            {
                Id = formEntryId,
                EntryId = entryId,
                xCoverId = Guid.Parse(arguments[1]),
                xFormId = form.Id,
            }, isSaveChange, transaction);

            if (!result.IsSucced)
            {
                throw new Exception(result.Description);
            }
            #endregion

            #region UploadFiles
            // Each indicator field receives a newly created indicator for this entry. Its relation
            // is either fixed, or computed by running DynamicRelation through the ${...} and
            // function passes against the row just inserted. Either way it must yield a Guid for
            // CreateNewById.
            var indicatorFields = new xFieldService(context).Where(a => a.xFormId == form.Id && a.DataType == xFieldDataType.Indicator).ToList();

            if (indicatorFields.Count > 0)
            {
                foreach (var field in indicatorFields)
                {
                    string relation = field.IsDynamicRelation ? ProcessInput(field.DynamicRelation!, form.Id, entryId, context, dateConvertor, httpContext, isSystem: true, isSaveChange: false, SkipProcessParserFunctions: false) : field.Relation!;
                    // Indicators are created with saving off and no transaction. The fields are
                    // then written back in one Update of the new row.
                    result = xIndicatorServiceTool.CreateNewById(context, Guid.Parse(relation), formEntryId, IndicatorType.Form, false, null, dateConvertor);

                    if (!result.IsSucced)
                    {
                        throw new Exception(result.Description);
                    }

                    field.Value = result.Data;
                }

                result = xDynamicFormService.Update(context, new xFormService(context).First(a => a.Id == form.Id)!, indicatorFields, entryId, false, false, null);
                if (!result.IsSucced)
                {
                    throw new Exception(result.Description);
                }
            }
            #endregion

            return entryId.ToString();
        }
        private static string xUpdateForm(string[] arguments, xContext context, bool isSaveChange, IDbContextTransaction? transaction)
        {
            var form = new xFormService(context).FirstOrDefault(a => a.Prefix + "_" + a.Name == arguments[0])!;

            Dictionary<string, string> cols = new Dictionary<string, string>();
            int i = 2;
            // The where word must be present and must sit at a name position, because the loop
            // checks only every second argument.
            for (; arguments[i].ToLower() != "where"; i += 2)
            {
                cols.Add(arguments[i], arguments[i + 1]);
            }

            i++; //skip where word
            string condition = arguments[i]!;

            Dictionary<string, string> args = new Dictionary<string, string>();
            i++; //next index
            for (; i < arguments.Length; i += 2)
            {
                args.Add(arguments[i], arguments[i + 1]);
            }

            // Update returns one result per entry in a dictionary, and the first unsuccessful one
            // supplies the error message.
            var failed = xDynamicFormService.Update(context, form, cols, condition, args,false, isSaveChange, transaction).Values.FirstOrDefault(a => !a.IsSucced);
            if (failed != null)
                throw new Exception(failed.Description);

            return "";
        }

        /// <summary>
        /// Builds an enabled menu item that points at the process and asks it whether the session's
        /// permissions and groups grant access. Returns True or False.
        /// </summary>
        private static string xHAStartProcess(string[] arguments, xContext context, HttpContext httpContext) // HaveAccess( processId )
        {
            return new xMenuItem()
            {
                ItemType = xMenuItemType.Process,
                RelatedId = new Guid(arguments[0]!),
                IsEnable = true
            }.HasAccess(xSession.GetPermissionsId(httpContext), xSession.GetxGroupsId(httpContext), context).ToString();
        }
        /// <summary>
        /// Gives the same access check for a report id, using a report menu item.
        /// </summary>
        private static string xHAReport(string[] arguments, xContext context, HttpContext httpContext) // HaveAccess( reportId )
        {
            return new xMenuItem()
            {
                ItemType = xMenuItemType.Report,
                RelatedId = new Guid(arguments[0]!),
                IsEnable = true
            }.HasAccess(xSession.GetPermissionsId(httpContext), xSession.GetxGroupsId(httpContext), context).ToString();
        }

        /// <summary>
        /// Calls a database function by name with parameter name and value pairs. Returns the first
        /// column of the first row, or an empty string when no table comes back.
        /// </summary>
        private static string xCallDBFunction(string[] arguments,xContext context)
        {
            string name = arguments[0];

            Dictionary<string, string> dic = new();
            
            for (int i = 1; i < arguments.Length; i+=2)
            {
                dic.Add(arguments[i],arguments[i+1]);
            }

            
            DataTable? data = (DataTable?)xDynamicFormService.CallFunction(context, name, dic).Data;
            
            return data?.Rows[0][0].ToString() ?? "";
        }
        /// <summary>
        /// Runs a procedure by name with parameter name and value pairs and returns the text it
        /// produces, or an empty string.
        /// </summary>
        private static string xGetDataDBProcedure(string[] arguments,xContext context)
        {
            string name = arguments[0];

            Dictionary<string, string> dic = new();
            
            for (int i = 1; i < arguments.Length; i+=2)
            {
                dic.Add(arguments[i],arguments[i+1]);
            }

            
            string? data = (string?)xDynamicFormService.GetDataProcedure(context, name, dic).Data;
            
            return data ?? "";
        }
        /// <summary>
        /// Executes a stored procedure with parameter name and value pairs, passing on isSaveChange
        /// and transaction. It returns no text and throws on failure.
        /// </summary>
        private static string xCallDBProcedure(string[] arguments, xContext context, bool isSaveChange, IDbContextTransaction? transaction)
        {
            string name = arguments[0];

            Dictionary<string, string> dic = new();

            for (int i = 1; i < arguments.Length; i += 2)
            {
                dic.Add(arguments[i], arguments[i + 1]);
            }

            xResult res = xDynamicFormService.ExcProcedure(context, name, dic, isSaveChange, transaction);

            if (res.IsSucced)
                return "";
            else
                throw new Exception(res.Description);
        }

        /// <summary>
        /// Emits the empty table card markup for one report, with every element id suffixed by the
        /// first argument so several tables can share a page. xTable_JS builds the same ids from a
        /// parsed Guid, which prints in lowercase hyphenated form, so the argument must be written
        /// that way for the two to match.
        /// </summary>
        private static string xTable_HTML(string[] arguments)
        {
            string reportId = arguments[ 0];

            // In this interpolated verbatim string, doubled quotes produce the attribute quotes,
            // and doubled braces keep the menu trigger option literal.
            return $@"
            <!--begin::Content-->
                <div class=""content d-flex flex-column flex-column-fluid py-0"" id=""kt_content"">
	                <!--begin::Container-->
	                <div id=""kt_content_container{reportId}"" class=""container-xxl p-0"">
		                <!--begin::Card-->
		                <div class=""card"">
			                <!--begin::Card header-->
			                <div class=""card-header border-0 p-2 pb-0"">
				                <!--begin::Card title-->
				                <div class=""card-title m-0 p-0 mb-2 mb-md-0"">
					                <!--begin::Search-->
					                <div class=""d-flex align-items-center position-relative m-0 p-0"">
						                <i class=""ki-outline ki-magnifier fs-3 position-absolute ms-5""></i>
						                <input id=""search-input-table{reportId}"" type=""text"" data-kt-subscription-table-filter=""search"" class=""form-control h-30px w-250px ps-12"" placeholder=""جستجو ..."" />
					                </div>
					                <!--end::Search-->
				                </div>
				                <!--begin::Card title-->
				                <!--begin::Card toolbar-->
				                <div class=""card-toolbar m-0 p-0"">
					                <!--begin::Toolbar-->
					                <div id=""filter-container-cuntroller{reportId}"" class=""d-flex justify-content-end p-0 m-0 "" data-kt-subscription-table-toolbar=""base"">
						                <!--begin::Export-->

						                <div class=""d-flex align-items-center ms-1 ms-lg-3"">
							                <!--begin::Menu toggle-->
							                <div id=""export-icon{reportId}"" class=""btn btn-icon btn-active-light-primary w-20px h-20px w-md-30px h-md-30px"" data-kt-menu-trigger=""{{default:'click', lg: 'hover'}}"" data-kt-menu-attach=""parent"" data-kt-menu-placement=""bottom-start"">
								                <i class=""fa-solid fa-download fs-3""></i>
							                </div>
							                <!--begin::Menu toggle-->
							                <!--begin::Menu-->
							                <div class=""menu menu-sub menu-sub-dropdown menu-column menu-rounded menu-title-gray-700 menu-icon-gray-500 menu-active-bg menu-state-color fw-semibold py-4 fs-base w-150px"" data-kt-menu=""true"">
								                <!--begin::Menu item-->
								                <div class=""menu-item px-3 my-0"">
									                <a href=""#"" id=""export-data-btn-pdf{reportId}"" class=""menu-link px-3 py-2"">
										                <span class=""menu-icon"">
											                <i class=""fa-solid fa-print fs-4""></i>
										                </span>
										                <span class=""menu-title"">چاپ</span>
									                </a>
								                </div>
								                <!--end::Menu item-->
								                <!--begin::Menu item-->
								                <div class=""menu-item px-3 my-0"">
									                <a id=""export-data-btn-excel{reportId}"" href=""#"" class=""menu-link px-3 py-2"">
										                <span class=""menu-icon"" data-kt-element=""icon"">
											                <i class=""fa-solid fa-file-xls fs-4""></i>
										                </span>
										                <span class=""menu-title"">اکسل</span>
									                </a>
								                </div>
								                <!--end::Menu item-->
							                </div>
							                <!--end::Menu-->
						                </div>
						                <!--end::Export-->
						                <!--begin::Filter-->
						                <button id=""filter-icon{reportId}"" type=""button"" class=""btn btn-light-primary py-1 fs-6 mx-2 btn-sm"" data-kt-menu-trigger=""click"" data-kt-menu-placement=""bottom-start"">
							                <i class=""ki-outline ki-filter fs-4""></i>فیلتر
						                </button>
						                <!--begin::Menu 1-->
						                <div class=""menu menu-sub menu-sub-dropdown w-300px w-md-325px"" data-kt-menu=""true"">
							                <!--begin::Header-->
							                <div class=""px-7 py-5"">
								                <div class=""fs-5 text-gray-900 fw-bold"">گزینه های فیلتر</div>
							                </div>
							                <!--end::Header-->
							                <!--begin::Separator-->
							                <div class=""separator border-gray-200""></div>
							                <!--end::Separator-->
							                <!--begin::Content-->
							                <div class=""px-7 py-5"" data-kt-subscription-table-filter=""form"" id=""filter-container{reportId}"">
								
								                <!--begin::Actions-->
								                <div class=""d-flex justify-content-end"">
									                <button type=""reset"" class=""btn btn-light btn-active-light-primary fw-semibold me-2 px-6"" data-kt-menu-dismiss=""true"" data-kt-subscription-table-filter=""reset"">بازنشانی</button>
								                </div>
								                <!--end::Actions-->
							                </div>
							                <!--end::Content-->
						                </div>
						                <!--end::Menu 1-->
						                <!--end::Filter-->
						                <!--begin::Add subscription-->
						                <a id=""href_add_button{reportId}"" href=""/"" class=""btn py-1 btn-primary btn-sm d-flex flex-center d-none"">
							                <i class=""ki-outline ki-plus fs-2""></i>افزودن
						                </a>
						                <!--end::Add subscription-->
					                </div>
					                <!--end::Toolbar-->
					
				                </div>
				                <!--end::Card toolbar-->
			                </div>
			                <!--end::Card header-->
			                <!--begin::Card body-->
			                <div class=""card-body p-2 pb-0"">
				                <!--begin::Table-->
				                <table id=""table-data-report{reportId}"" class=""table table-striped border rounded gy-5 gs-7 text-gray-900"">
					                <thead class=""w-semibold fs-6 text-gray-900"">
						                <tr class=""table-head-datatable{reportId}""></tr>
					                </thead>
					                <tbody class=""text-gray-900 fw-semibold""></tbody>
				                </table>
				                <!--end::Table-->
			                </div>
			                <!--end::Card body-->
		                </div>
		                <!--end::Card-->
	                </div>
	                <!--end::Container-->
                </div>
            <!--end::Content-->
            ";
        }
        /// <summary>
        /// Returns script tags that load the table helpers and fill the table made by xTable_HTML
        /// with report data. Arguments are the form id text, report id, select fields,
        /// assigned-columns flag, where and order by. Optional page size and page number follow,
        /// and are 0 when absent or not numbers, then variable pairs from the ninth argument.
        /// </summary>
        private static string xTable_JS(string[] arguments, xContext _context, HttpContext HttpContext, IDateConvertor dateConvertor)
        {

            string frmId = arguments[0]; // formId
            Guid reportId = Guid.Parse(arguments[1].Trim('"'));
            string SFs = arguments[2];
            bool withAssignedColumns = bool.Parse(arguments[3]);
            string where = arguments[4];
            string orderby = arguments[5];

            int pageSize = 0;
            if (arguments.Length >= 7)
                int.TryParse(arguments[6], out pageSize);

            int pageNumber = 0;
            if (arguments.Length >= 8)
                int.TryParse(arguments[7], out pageNumber);

            Dictionary<string, string>? reportVariables = new Dictionary<string, string>();
            if (arguments.Length > 8)
            {
                for (int i = 8; i < arguments.Length - 1; i += 2)
                {
                    reportVariables.Add(arguments[i], arguments[i + 1]);
                }
            }

            // The report is loaded with its columns so their titles and their filter, search and
            // sort flags can be copied onto the returned fields by name. An unknown report id
            // gives an empty string.
            var report = new xReportService(_context).Where(a => a.Id == reportId).Include("xReportColumns").FirstOrDefault();
            if (report == null)
                return "";

            var result = xReportTool.GetReport(dateConvertor,_context, reportId, GetReportType.Parser, SFs! ?? "", withAssignedColumns, where, orderby, pageNumber, pageSize, reportVariables, HttpContext);

            if (result.IsSucced)
            {
                xReportServiceDataHelper data = (xReportServiceDataHelper)result.Data!;
                var fields = data.fields.Select(a =>
                {
                    // Fields with no column of the same name are returned unchanged.
                    var col = report.xReportColumns.FirstOrDefault(b => a.Name == b.Name)!;
                    if (col != null)
                    {
                        a.Title = col.Title;
                        a.IsFilterable = col.IsFilterable;
                        a.IsSearchable = col.IsSearchable;
                        a.IsSortable = col.IsSortable;
                    }
                    return a;

                }).ToList();

                // The script URLs carry xApp.Version as a query string. After 50 milliseconds, the
                // script fires change on this table's filter selects and keyup on its search
                // input.
                return $@"
                    <script src='/assets/vendor/libs/datatables/i18n/fa.js?v={xApp.Version}'></script>
                    <script src='/assets/js/table-dynamic-custom.js?v={xApp.Version}'></script>
                    <script>
                        datatable_load_data({xModelTools._convertToDataTable(_context, data.dataTable, fields, fields.Where(a => a.IsFilterable==true).ToList(), data.insertLink, dateConvertor, frmId)}, false, false, false);
                        setTimeout(function(){{
                            $(""#filter-container-cuntroller{reportId} select"").trigger(""change"");
                            $(""#search-input-table{reportId}"").trigger(""keyup"");
                        }},50)
                    </script>
                ";
            }

            return "";
        }

        /// <summary>
        /// Creates an indicator from the first two arguments, both parsed as Guids, with the
        /// Indicator type and the caller's save settings. Returns the tool's result data as text,
        /// or an empty string.
        /// </summary>
        private static string xIndicator_new(string[] arguments, xContext _context, IDateConvertor dateConvertor, bool isSaveChange, IDbContextTransaction? transaction)
        {
            var result = xIndicatorServiceTool.CreateNewById(_context, Guid.Parse(arguments[0]), Guid.Parse(arguments[1]), IndicatorType.Indicator, isSaveChange, transaction, dateConvertor);

            if (!result.IsSucced)
            {
                throw new Exception(result.Description);
            }

            return result.Data?.ToString() ?? "";
        }

        /// <summary>
        /// Computes HMAC-SHA256 of the first argument keyed by the second and returns 64 lowercase
        /// hex characters. Both strings are used as their UTF-8 bytes; although the variable names
        /// mention Base64, neither string is Base64-decoded.
        /// </summary>
        public static string xComputeHmacSha256(string[] arguments)
        {

            string base64 = arguments[0];
            string base64secretKey = arguments[1];
            // Secret key as UTF-8 bytes
            byte[] keyBytes = Encoding.UTF8.GetBytes(base64secretKey);
            // Convert message (Base64String) to bytes
            byte[] messageBytes = Encoding.UTF8.GetBytes(base64);

            using (var hmacsha256 = new System.Security.Cryptography.HMACSHA256(keyBytes))
            {
                byte[] hashBytes = hmacsha256.ComputeHash(messageBytes);
                // Convert hash to lowercase hex string
                return BitConverter.ToString(hashBytes).Replace("-", "").ToLower();
            }
        }
        #endregion
    }
}
