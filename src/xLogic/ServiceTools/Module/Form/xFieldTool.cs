/*
 * Supplies form fields with their runtime data. GetListItems builds the choices a lookup field
 * offers, picked by its data type: from an entity service filtered by SetConditionOfField, from a
 * list, from a SQL query on another form's table, or from a report. GetTableColumns runs
 * GetListItems for every column of a table field's child form. IsValidate checks a field's text
 * value, ToDatabaseFormatValue turns it into the value written to the column, and
 * ToCSharpFormatValue turns a stored value back into display text. Callers are expected to
 * validate before converting, because the conversion parses without guarding.
 */
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using velvoLix.Interface;
using xLogic.ServiceTools.Module.Report;
using xLogic.Parser;
using xBasic.Common;
using xBasic.Interface;
using velvoLix.Model;
using velvoLix;
using velvoLix.Basic;
using velvoLix.ModelView;
using velvoLix.Model.Module.Form;
using velvoLix.Service.Common;
using velvoLix.Service.Module.Form;
using velvoLix.Service;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Service.Infrastructure.Org;
using velvoLix.Model.Common;
using velvoLix.Model.Cartable;
using velvoLix.Model.Finance;
using velvoLix.Service.Infrastructure.Indicator;
using velvoLix.Service.Finance;
using velvoLix.Service.Portal;
using Microsoft.IdentityModel.Tokens;
using Microsoft.AspNetCore.Http;
using velvoLix.Model.Basic;

namespace xLogic.ServiceTools.Module.Form
{
    public static class xFieldTool
    {
        private static void SetConditionOfField<T>(this xField field, IModelService<T> modelService, IDateConvertor _convertor, HttpContext httpContext, xContext _context, Guid? entryId = null, Guid? formId = null) where T : xModel
        {
            // With no Conditions, the service keeps all of its rows and ConditionValues is not
            // read.
            if (!field.Conditions.IsNullOrEmpty())
            {
                var conditions = field.Conditions;
                var conditionValues = field.ConditionValues;
                // Here ProcessInput runs once on the whole ConditionValues string, and its result
                // is split afterwards; the Parent and Report branches of GetListItems process each
                // value separately. A pair without '=' or a repeated key throws here. The throw
                // reaches the catch in GetListItems, so the caller gets an empty list.
                foreach (var item in (xParser.ProcessInput(conditionValues, formId ?? field.xFormId, entryId, _context, _convertor, httpContext)).Split(';').ToDictionary(a => a.Split('=')[0].Trim(), a => a.Split('=')[1].Trim()))
                {
                    // Plain text replacement: for example, Conditions "unit=@u" with the pair u=X
                    // becomes "unit=X". A key that is a prefix of another key, such as @u and
                    // @unit, also replaces the start of the longer placeholder.
                    conditions = conditions.Replace($"@{item.Key}", item.Value);
                }
                // Lower-casing happens after the substitution, so the keys matched below must be
                // lower-case and the substituted values are lower-cased too. Guid.Parse accepts
                // lower-case hex, so Id values still parse. A clause whose key matches no case is
                // ignored.
                foreach (var item in conditions.ToLower().Split("and"))
                    switch (field.DataType)
                    {
                        case xFieldDataType.xPeople:
                            switch (item.Split('=')[0].Trim())
                            {
                                case "id":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        // A value that is not a Guid throws FormatException, which
                                        // ends in the empty list returned by GetListItems.
                                        var id = Guid.Parse(idStr);
                                        ((xPeopleService)modelService).Where(a => a.Id == id);
                                        break;
                                    }
                                case "gender":
                                    {
                                        var genderStr = item.Split('=')[1].Trim();
                                        // Only the first character is tested: a value starting
                                        // with 'm' gives Male and anything else gives Female. An
                                        // empty value throws, and that also ends in an empty list.
                                        xPeopleGender gender = genderStr[0] == 'm' ? xPeopleGender.Male : xPeopleGender.Female;
                                        ((xPeopleService)modelService).Where(a => a.Gender == gender);
                                        break;
                                    }
                                case "unit":
                                    {
                                        // For unit, org and category, a person matches through any
                                        // cover that has not ended and whose post lies in that
                                        // unit, in a unit of that org, or in that category.
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xPeopleService)modelService).Where(a => a.xCovers.Any(a => !a.IsEnd && a.xOrgPost.xOrgUnitId == id));
                                        break;
                                    }
                                case "org":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xPeopleService)modelService).Where(a => a.xCovers.Any(a => !a.IsEnd && a.xOrgPost.xOrgUnit.xOrgId == id));
                                        break;
                                    }
                                case "category":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xPeopleService)modelService).Where(a => a.xCovers.Any(a => !a.IsEnd && a.xOrgPost.xOrgCategoryId == id));
                                        break;
                                    }
                            }
                            break;
                        case xFieldDataType.xOrgPost:
                            switch (item.Split('=')[0].Trim())
                            {
                                case "id":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xOrgPostService)modelService).Where(a => a.Id == id);
                                        break;
                                    }
                                case "unit":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xOrgPostService)modelService).Where(a => a.xOrgUnitId == id);
                                        break;
                                    }
                                case "org":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xOrgPostService)modelService).Where(a => a.xOrgUnit.xOrgId == id);
                                        break;
                                    }
                                case "category":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xOrgPostService)modelService).Where(a => a.xOrgCategoryId == id);
                                        break;
                                    }
                            }
                            break;
                        case xFieldDataType.xOrgUnit:
                            switch (item.Split('=')[0].Trim())
                            {
                                case "id":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xOrgUnitService)modelService).Where(a => a.Id == id);
                                        break;
                                    }
                                case "org":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xOrgUnitService)modelService).Where(a => a.xOrgId == id);
                                        break;
                                    }
                            }
                            break;
                    }
            }
        }

        /// <summary>
        /// Returns a one-entry map whose key is always Defaults.Guid and whose value maps each
        /// choice's Id to its display title. Types this switch does not list give null. Any
        /// exception thrown inside, from parsing, a missing row or a repeated key, gives the same
        /// one-entry map with an empty inner dictionary. The caller therefore cannot tell a failure
        /// from a lookup that has no rows.
        /// </summary>
        public static Dictionary<Guid, Dictionary<Guid, string>> GetListItems(this xField field, IDateConvertor _convertor, HttpContext httpContext, xContext _context, Guid? entryId = null, Guid? formId = null, bool isSystem = false)
        {
            try
            {
                switch (field.DataType)
                {
                    case xFieldDataType.xPeople:
                        var xpeopleService = new xPeopleService(_context);
                        field.SetConditionOfField(xpeopleService, _convertor, httpContext, _context, entryId, formId);
                        // Rows are ordered by first and last name, but the title is FullName. A
                        // mobile of exactly 11 characters is shown rearranged: for abcdefghijk the
                        // title gets "(hijk***abcd)". A disabled person also gets a bracketed
                        // marker.
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (xpeopleService.OrderBy(c => c.FirstName + " " + c.LastName)).ToList(c => new { Id = c.Id, Title = c.FullName + ((c.Mobile.Length != 11) ? "" : (" " + "(" + c.Mobile.Substring(7, 4) + "***" + c.Mobile.Substring(0, 4) + ")")) + ((!c.IsEnable) ? " [غیرفعال]" : "") }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.xOrgPost:
                        var orgpostService = new xOrgPostService(_context);
                        field.SetConditionOfField(orgpostService, _convertor, httpContext, _context, entryId, formId);
                        // The title is the post's OrganizationalTitle followed by the FullName of
                        // the person on its first open Organizational cover. Markers are added
                        // when the post itself is disabled, and when that person is disabled.
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (orgpostService.OrderBy(c => c.OrganizationalTitle)).ToList(c => new { Id = c.Id, Title = c.OrganizationalTitle + " - " + c.xCovers.FirstOrDefault(a => !a.IsEnd && a.Type == xCoverType.Organizational).xPeople.FullName + ((!c.IsEnable) ? " [غیرفعال]" : "") + (c.xCovers.FirstOrDefault(a => !a.IsEnd && a.Type == xCoverType.Organizational).xPeople.IsEnable ? "" : " [کاربر منتصب غیرفعال]") }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.xOrgUnit:
                        var orgunitService = new xOrgUnitService(_context);
                        field.SetConditionOfField(orgunitService, _convertor, httpContext, _context, entryId, formId);
                        // Units are ordered and titled as "org title - unit title", so units with
                        // the same name in different orgs can be told apart.
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (orgunitService.OrderBy(c => c.xOrg.Title + " - " + c.Title)).ToList(c => new { Id = c.Id, Title = c.xOrg.Title + " - " + c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.Org:
                        var xorgService = new xOrgService(_context);
                        field.SetConditionOfField(xorgService, _convertor, httpContext, _context, entryId, formId);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (xorgService.OrderBy(c => c.Title)).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.IndicatorList:
                        var xindicatorService = new xIndicatorService(_context);
                        field.SetConditionOfField(xindicatorService, _convertor, httpContext, _context, entryId, formId);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (xindicatorService.OrderBy(c => c.Title)).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.Product:
                        var productService = new xProductService(_context);
                        field.SetConditionOfField(productService, _convertor, httpContext, _context, entryId, formId);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (productService.OrderBy(c => c.xProductCategory.Title + " - " + c.Title)).ToList(c => new { Id = c.Id, Title = c.xProductCategory.Title + " - " + c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.xCover:
                        // A cover field always offers an empty list, and no conditions are applied
                        // to it.
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, new Dictionary<Guid, string>() } };
                    case xFieldDataType.PrintFormat:
                        var printformatService = new xPrintFormatService(_context);
                        field.SetConditionOfField(printformatService, _convertor, httpContext, _context, entryId, formId);
                        // Only Public print formats are taken from the first service.
                        var printformats = (printformatService.Where(a => a.Type == PrintFormatType.Public)).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title);
                        var printformathtmlService = new xPrintFormat_htmlService(_context);
                        field.SetConditionOfField(printformathtmlService, _convertor, httpContext, _context, entryId, formId);
                        // The public formats and the html formats are joined and ordered by title
                        // into one map. An Id present in both sets throws in ToDictionary, which
                        // gives the empty list.
                        var htmls = (printformats.Union((printformathtmlService).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title)).OrderBy(a => a.Value)).ToDictionary(a => a.Key, a => a.Value);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, htmls } };
                    case xFieldDataType.Website:
                        var websiteService = new xWebsiteService(_context);
                        field.SetConditionOfField(websiteService, _convertor, httpContext, _context, entryId, formId);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (websiteService.OrderBy(c => c.Title)).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.Gateways:
                        var gatewayService = new xGatewayService(_context);
                        field.SetConditionOfField(gatewayService, _convertor, httpContext, _context, entryId, formId);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (gatewayService.OrderBy(c => c.Title)).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.List:
                        // Relation holds the Id of an xList as text. Items are matched by
                        // comparing that text and ordered by their Order value, and Conditions are
                        // not applied in this branch.
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (new xListItemService(_context).Where(c => c.xListId.ToString() == field.Relation).OrderBy(a => a.Order)).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.Parent:
                        // titleColumn becomes the SQL expression placed in the SELECT list and, by
                        // default, in the ORDER BY.
                        string titleColumn = "";
                        if (field.TitleField.IsNullOrEmpty())
                        {
                            titleColumn = "Title";
                        }
                        else if (new xFieldService(_context).Any(a => a.Name == field.TitleField && "tbl_cf_" + a.xForm.Prefix + "_" + a.xForm.Name == field.Relation))
                        {
                            // TitleField is a field of the related form, so the expression starts
                            // as that column. The loop then follows it for as long as the field is
                            // itself a Parent.
                            titleColumn = $"[{field.Relation}].[{field.TitleField}]";
                            var fieldName = field.TitleField;
                            var fieldRelation = field.Relation;
                            xField xfield = null;
                            // Each pass looks up the current field in its own form's table.
                            // Example: Relation tbl_cf_a_order, TitleField customer, where
                            // customer is a Parent pointing to tbl_cf_a_customer with TitleField
                            // name. The first pass finds customer is Parent and wraps the
                            // expression as (Select [tbl_cf_a_customer].[name] from
                            // [tbl_cf_a_customer] where [tbl_cf_a_customer].Id =
                            // [tbl_cf_a_order].[customer]). The second pass finds name is not
                            // Parent and stops.
                            while (true)
                            {
                                // First throws when the next field is not found, which ends in the
                                // empty list.
                                xfield = new xFieldService(_context).First(a => a.Name == fieldName && "tbl_cf_" + a.xForm.Prefix + "_" + a.xForm.Name == fieldRelation);
                                if (xfield.DataType != xFieldDataType.Parent) break;
                                titleColumn = $"(Select [{xfield.Relation}].[{xfield.TitleField}] from [{xfield.Relation}] where [{xfield.Relation}].Id = {titleColumn})";
                                fieldName = xfield.TitleField;
                                fieldRelation = xfield.Relation;
                            }
                            // The last field in the chain may store an Id of a built-in entity. In
                            // that case one more sub-select swaps the Id for that entity's title.
                            // Any other data type keeps the raw column value.
                            if (xfield.DataType == xFieldDataType.IndicatorList)
                            {
                                titleColumn = $"(Select [tbl_cmn_xIndicator].[Title] from [tbl_cmn_xIndicator] where [tbl_cmn_xIndicator].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.List)
                            {
                                titleColumn = $"(Select [tbl_mdl_xListItem].[Title] from [tbl_mdl_xListItem] where [tbl_mdl_xListItem].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.Org)
                            {
                                titleColumn = $"(Select [tbl_ifstr_xOrg].[Title] from [tbl_ifstr_xOrg] where [tbl_ifstr_xOrg].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.Product)
                            {
                                titleColumn = $"(Select [tbl_fince_xProduct].[Title] from [tbl_fince_xProduct] where [tbl_fince_xProduct].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.Gateways)
                            {
                                titleColumn = $"(Select [tbl_fince_xGateway].[Title] from [tbl_fince_xGateway] where [tbl_fince_xGateway].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.PrintFormat)
                            {
                                // A print format Id may point into either of two tables, so both
                                // are searched, joined with union all.
                                titleColumn = $"(Select [tbl_cmn_xPrintFormat].[Title] from [tbl_cmn_xPrintFormat] where [tbl_cmn_xPrintFormat].Id = {titleColumn} union all Select [tbl_cmn_xPrintFormatHtml].[Title] from [tbl_cmn_xPrintFormatHtml] where [tbl_cmn_xPrintFormatHtml].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.Website)
                            {
                                titleColumn = $"(Select [tbl_prtl_xWebsite].[Title] from [tbl_prtl_xWebsite] where [tbl_prtl_xWebsite].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.xOrgPost)
                            {
                                titleColumn = $"(Select [tbl_ifstr_xOrgPost].[OrganizationalTitle] from [tbl_ifstr_xOrgPost] where [tbl_ifstr_xOrgPost].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.xOrgUnit)
                            {
                                titleColumn = $"(Select [tbl_ifstr_xOrgUnit].[Title] from [tbl_ifstr_xOrgUnit] where [tbl_ifstr_xOrgUnit].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.xPeople)
                            {
                                // People are titled here by first and last name joined with a
                                // space.
                                titleColumn = $"(Select [tbl_ifstr_xPeople].[FirstName] + ' ' + [tbl_ifstr_xPeople].[LastName] from [tbl_ifstr_xPeople] where [tbl_ifstr_xPeople].Id = {titleColumn})";
                            }
                        }
                        else
                        {
                            // A TitleField that is not a field of the related form is placed in
                            // the SELECT as written, as a column name or an SQL expression.
                            titleColumn = field.TitleField;
                        }
                        // Selects Id and the title expression from the Relation table, skipping
                        // removed rows. Conditions are added inside parentheses after IsRemoved =
                        // 0. OrderDropDown replaces the default ascending order by title. Here
                        // ConditionValues is not substituted into the text: each key is paired
                        // with its ProcessInput result, and the pairs are passed to SelectSql with
                        // the query. Each row's Id is cast to Guid and its Title is converted with
                        // ToString.
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, ((DataTable)_context.SelectSql($"SELECT Id, {titleColumn} AS Title FROM {field.Relation}{(field.Conditions.IsNullOrEmpty() ? " WHERE IsRemoved = 0 " : $" WHERE IsRemoved = 0 AND ( {field.Conditions} ) ")} ORDER BY {(field.OrderDropDown.IsNullOrEmpty() ? $"{titleColumn} ASC" : field.OrderDropDown)}",
                            field.ConditionValues.IsNullOrEmpty() ? new Dictionary<string, string>() : field.ConditionValues.Split(';').Select(a => new { key = a.Split('=')[0].Trim(), value = xParser.ProcessInput(a.Split('=')[1].Trim(), formId ?? field.xFormId, entryId, _context, _convertor, httpContext) }).ToDictionary(a => a.key, a => a.value)).Data).AsEnumerable().ToDictionary(a => (Guid)a["Id"], a => a["Title"].ToString() ?? "") } };
                    case xFieldDataType.Report:
                        // Only a null TitleField falls back to "Title"; an empty TitleField is
                        // kept as empty.
                        string reportTitleColumn = field.TitleField ?? "Title";
                        // Relation holds the report's Guid. With isSystem set, the System report
                        // type is requested and Conditions are dropped; otherwise the DropDown
                        // type is requested with Conditions. Unlike the other branches, each
                        // ConditionValues value is passed to ProcessInput untrimmed. A null
                        // ConditionValues gives an empty map.
                        var reportResult = xReportTool.GetReport(_convertor, _context, new Guid(field.Relation), isSystem ? GetReportType.System : GetReportType.DropDown, reportTitleColumn, false,
                            isSystem ? "" : (field.Conditions ?? ""), field.OrderDropDown.IsNullOrEmpty() ? $"[{reportTitleColumn}] ASC" : field.OrderDropDown, 0, 0, field.ConditionValues?.Split(';').ToDictionary(a => a.Split('=')[0].Trim(), a => xParser.ProcessInput(a.Split('=')[1], formId ?? field.xFormId, entryId, _context, _convertor, httpContext)) ?? new Dictionary<string, string>(), httpContext);
                        // The report's data table must have an Id column of Guid type and a column
                        // named reportTitleColumn.
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, ((xReportServiceDataHelper)reportResult.Data).dataTable.AsEnumerable().ToDictionary(a => (Guid)a["Id"], a => a[reportTitleColumn].ToString() ?? "") } };
                    default: return null;
                }
            }
            catch
            {
                return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, new Dictionary<Guid, string>() } };
            }
        }



        /// <summary>
        /// For a Table field, describes each field of the child form whose table name equals
        /// Relation, keyed by field Id and read in Order. Fields of any other type give null. Each
        /// column's list items are built with the table field's own xFormId as formId, so
        /// placeholders in the column conditions are resolved against the parent form. They use a
        /// new ShamsiDateConvertor rather than the dateConvertor argument.
        /// </summary>
        public static Dictionary<Guid, FieldInTabModelView>? GetTableColumns(this xField field, IDateConvertor dateConvertor, HttpContext httpContext, xContext _context, Guid? entryId = null, bool isSystem = false)
        {
            if (field.DataType == xFieldDataType.Table)
            {
                // Fields without an Order are numbered from 99 upward, in the order they are read:
                // the first gets 99, the next 100.
                int counter = 99;
                return new xFieldService(_context).Where(a => "tbl_cf_" + a.xForm.Prefix + "_" + a.xForm.Name == field.Relation).OrderBy(a => a.Order).ToList().ToDictionary(a => a.Id,
                    a => new FieldInTabModelView()
                    {
                        id = a.Id,
                        title = a.Title,
                        name = a.Name,
                        description = a.Description,
                        order = a.Order ?? counter++,
                        listItems = a.GetListItems(new xBasic.Date.ShamsiDateConvertor(), httpContext,_context, entryId, field.xFormId, isSystem),
                        xFieldColumnWidth = a.xFieldColumnWidth,
                        xBoxColumnWidth = a.xBoxColumnWidth,
                        xFieldPosition = a.xFieldPosition,
                        xFieldAlign = a.xFieldAlign,
                        dataType = a.DataType,
                        inValidFeedback = a.InValidFeedback,
                        isMultipleSelect = a.IsMultipleSelect,
                        isShowInGrid = a.IsShowInGrid,
                        @readonly = false,
                        isRequired = a.IsRequired,
                        maxFileSize = a.MaxFileSize,
                        validFeedback = a.ValidFeedback,
                        validation = a.Validation,
                        fileType = a.FileType,
                        displayFormat = a.LinkTo ?? "",
                    });
            }
            return null;
        }

        /// <summary>
        /// Data types whose value is the Id of one row (or, when several may be chosen, a
        /// comma-separated list of Ids).
        /// </summary>
        private static readonly HashSet<xFieldDataType> idTypes = [xFieldDataType.Guid, xFieldDataType.xPeople, xFieldDataType.xOrgPost, xFieldDataType.xOrgUnit, xFieldDataType.List, xFieldDataType.Parent, xFieldDataType.Report, xFieldDataType.Org, xFieldDataType.IndicatorList, xFieldDataType.Product, xFieldDataType.Website, xFieldDataType.Gateways, xFieldDataType.PrintFormat, xFieldDataType.xCover];

        /// <summary>
        /// Whether the field's value has the form its data type and its Validation pattern ask for.
        /// A value that is not text has already been converted and passes.
        /// </summary>
        public static bool IsValidate(xField field)
        {
            // A value that is not a string passes every check, including the Validation pattern.
            if (field.Value is not string value)
                return true;
            // All checks, the pattern included, run on the trimmed text. An empty value fails the
            // Int, number, date, time, bool and Id checks, and only the pattern applies to other
            // types.
            value = value.Trim();
            switch (field.DataType)
            {
                case xFieldDataType.Int:
                    // NumberStyles.Integer allows surrounding white space and a leading sign, but
                    // no group separators, so "1,234" fails here.
                    if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _)) return false;
                    break;
                case xFieldDataType.Decimal:
                case xFieldDataType.Currency:
                    // NumberStyles.Number allows group separators and a decimal point, so
                    // "1,234.5" passes.
                    if (!decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out _)) return false;
                    break;
                case xFieldDataType.SDate:
                    // The Shamsi convertor reports a bad date only by throwing, so the check is a
                    // try/catch.
                    try { new xBasic.Date.ShamsiDateConvertor().ToDateTime(value); }
                    catch { return false; }
                    break;
                case xFieldDataType.MDate:
                    if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out _)) return false;
                    break;
                case xFieldDataType.Time:
                    if (!TimeSpan.TryParse(value, CultureInfo.InvariantCulture, out _)) return false;
                    break;
                case xFieldDataType.Bool:
                    // Accepts "true" and "false" in any letter case, plus "0" and "1".
                    if (!bool.TryParse(value, out _) && value != "0" && value != "1") return false;
                    break;
                default:
                    if (idTypes.Contains(field.DataType))
                    {
                        // Several Ids are separated by commas. Example: "A, B" gives two parts,
                        // and it fails if IsMultipleSelect is off or either part is not a Guid
                        // once trimmed.
                        var ids = value.Split(',');
                        if ((ids.Length > 1 && !field.IsMultipleSelect) || !ids.All(a => Guid.TryParse(a.Trim(), out _))) return false;
                    }
                    break;
            }
            // A file field's pattern is for the uploaded file's name, not for the stored value.
            return field.DataType == xFieldDataType.File || field.Validation.IsNullOrEmpty() || Regex.IsMatch(value, field.Validation);
        }

        /// <summary>
        /// The field's value as the database column holds it: numbers, dates (a Shamsi date is read
        /// as such), times, bools and single Ids are converted, an empty value becomes null and
        /// anything else is kept. A value that is not text has already been converted.
        /// </summary>
        public static object? ToDatabaseFormatValue(xField field)
        {
            // A value that is not a string is returned unchanged, with no null or trimming step.
            if (field.Value is not string value)
                return field.Value;
            value = value.Trim();
            // After trimming, an empty value is stored as null whatever the data type.
            if (value == "")
                return null;
            switch (field.DataType)
            {
                // Parse throws on text that IsValidate would reject, so the value must be
                // validated first.
                case xFieldDataType.Int: return int.Parse(value, CultureInfo.InvariantCulture);
                case xFieldDataType.Decimal:
                case xFieldDataType.Currency: return decimal.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture);
                case xFieldDataType.SDate: return new xBasic.Date.ShamsiDateConvertor().ToDateTime(value);
                case xFieldDataType.MDate: return DateTime.Parse(value, CultureInfo.InvariantCulture);
                case xFieldDataType.Time: return TimeSpan.Parse(value, CultureInfo.InvariantCulture);
                // "1" gives true and "0" gives false. Other text goes to bool.Parse, which throws
                // unless the text is true or false in any case.
                case xFieldDataType.Bool: return value == "1" || (value != "0" && bool.Parse(value));
                // A single Id becomes a Guid. A multi-select value stays as trimmed
                // comma-separated text, and so does every other type, such as plain text.
                default: return idTypes.Contains(field.DataType) && !field.IsMultipleSelect ? Guid.Parse(value) : value;
            }
        }

        /// <summary>
        /// A value read from the database as the form shows it: dates as text (Shamsi through the
        /// convertor), times as hh:mm and null as "". Other values are kept.
        /// </summary>
        public static object? ToCSharpFormatValue(this xField field, object? value, IDateConvertor convertor, xContext context)
        {
            // Null and DBNull both become an empty string, so an empty field never reaches the
            // form as null.
            if (value == null || value is DBNull)
                return "";
            switch (field.DataType)
            {
                case xFieldDataType.SDate when value is DateTime date:
                    // A Shamsi date whose time is exactly midnight is shown as a date only. Any
                    // other time of day goes through ToText, which also includes the time.
                    return date.TimeOfDay == TimeSpan.Zero ? convertor.ToDateText(date) : convertor.ToText(date);
                case xFieldDataType.MDate when value is DateTime date:
                    // Uses the invariant culture, so the separators are always '/' and ':'
                    // whatever the server's culture.
                    return date.ToString(date.TimeOfDay == TimeSpan.Zero ? "yyyy/MM/dd" : "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
                case xFieldDataType.Time when value is TimeSpan time:
                    // hh is the hours part only, 0 to 23, so whole days and seconds are dropped: a
                    // span of 26 hours 5 minutes 30 seconds is shown as "02:05".
                    return time.ToString(@"hh\:mm", CultureInfo.InvariantCulture);
                // Values that fail their data type's guard, such as an SDate column that does not
                // hold a DateTime, are returned unchanged.
                default:
                    return value;
            }
        }
    }
}
