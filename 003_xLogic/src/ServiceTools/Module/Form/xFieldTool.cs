using System.Data;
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
            if (!field.Conditions.IsNullOrEmpty())
            {
                var conditions = field.Conditions;
                var conditionValues = field.ConditionValues;
                foreach (var item in (xParser.ProcessInput(conditionValues, formId ?? field.xFormId, entryId, _context, _convertor, httpContext)).Split(';').ToDictionary(a => a.Split('=')[0].Trim(), a => a.Split('=')[1].Trim()))
                {
                    conditions = conditions.Replace($"@{item.Key}", item.Value);
                }
                foreach (var item in conditions.ToLower().Split("and"))
                    switch (field.DataType)
                    {
                        case xFieldDataType.xPeople:
                            switch (item.Split('=')[0].Trim())
                            {
                                case "id":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xPeopleService)(object)modelService).Where(a => a.Id == id);
                                        break;
                                    }
                                case "gender":
                                    {
                                        var genderStr = item.Split('=')[1].Trim();
                                        xPeopleGender gender = genderStr[0] == 'm' ? xPeopleGender.male : xPeopleGender.female;
                                        ((xPeopleService)(object)modelService).Where(a => (int?)a.Gender == (int?)gender);
                                        break;
                                    }
                                case "unit":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xPeopleService)(object)modelService).Where(a => a.xCovers.Any(a => !a.IsEnd && a.xOrgPost.xOrgUnitId == id));
                                        break;
                                    }
                                case "org":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xPeopleService)(object)modelService).Where(a => a.xCovers.Any(a => !a.IsEnd && a.xOrgPost.xOrgUnit.xOrgId == id));
                                        break;
                                    }
                                case "category":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xPeopleService)(object)modelService).Where(a => a.xCovers.Any(a => !a.IsEnd && a.xOrgPost.xOrgCategoryId == (Guid?)id));
                                        break;
                                    }
                            }
                            break;
                        case xFieldDataType.orgPost:
                            switch (item.Split('=')[0].Trim())
                            {
                                case "id":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xOrgPostService)(object)modelService).Where(a => a.Id == id);
                                        break;
                                    }
                                case "unit":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xOrgPostService)(object)modelService).Where(a => a.xOrgUnitId == id);
                                        break;
                                    }
                                case "org":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xOrgPostService)(object)modelService).Where(a => a.xOrgUnit.xOrgId == id);
                                        break;
                                    }
                                case "category":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xOrgPostService)(object)modelService).Where(a => a.xOrgCategoryId == (Guid?)id);
                                        break;
                                    }
                            }
                            break;
                        case xFieldDataType.orgUnit:
                            switch (item.Split('=')[0].Trim())
                            {
                                case "id":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xOrgUnitService)(object)modelService).Where(a => a.Id == id);
                                        break;
                                    }
                                case "org":
                                    {
                                        var idStr = item.Split('=')[1].Trim();
                                        var id = Guid.Parse(idStr);
                                        ((xOrgUnitService)(object)modelService).Where(a => a.xOrgId == id);
                                        break;
                                    }
                            }
                            break;
                    }
            }
        }

        public static Dictionary<Guid, Dictionary<Guid, string>> GetListItems(this xField field, IDateConvertor _convertor, HttpContext httpContext, xContext _context, Guid? entryId = null, Guid? formId = null, bool isSystem = false)
        {
            try
            {
                switch (field.DataType)
                {
                    case xFieldDataType.xPeople:
                        var xpeopleService = new xPeopleService(_context);
                        field.SetConditionOfField(xpeopleService, _convertor, httpContext, _context, entryId, formId);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (xpeopleService.OrderBy(c => c.FirstName + " " + c.LastName)).ToList(c => new { Id = c.Id, Title = c.FullName + ((c.Mobile.Length != 11) ? "" : (" " + "(" + c.Mobile.Substring(7, 4) + "***" + c.Mobile.Substring(0, 4) + ")")) + ((!c.IsEnable) ? " [غیرفعال]" : "") }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.orgPost:
                        var orgpostService = new xOrgPostService(_context);
                        field.SetConditionOfField(orgpostService, _convertor, httpContext, _context, entryId, formId);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (orgpostService.OrderBy(c => c.OrganizationalTitle)).ToList(c => new { Id = c.Id, Title = c.OrganizationalTitle + " - " + c.xCovers.FirstOrDefault(a => !a.IsEnd && a.Type == xCoverType.main).xPeople.FullName + ((!c.IsEnable) ? " [غیرفعال]" : "") + (c.xCovers.FirstOrDefault(a => !a.IsEnd && a.Type == xCoverType.main).xPeople.IsEnable ? "" : " [کاربر منتصب غیرفعال]") }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.orgUnit:
                        var orgunitService = new xOrgUnitService(_context);
                        field.SetConditionOfField(orgunitService, _convertor, httpContext, _context, entryId, formId);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (orgunitService.OrderBy(c => c.xOrg.Title + " - " + c.Title)).ToList(c => new { Id = c.Id, Title = c.xOrg.Title + " - " + c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.xOrg:
                        var xorgService = new xOrgService(_context);
                        field.SetConditionOfField(xorgService, _convertor, httpContext, _context, entryId, formId);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (xorgService.OrderBy(c => c.Title)).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.xIndicator:
                        var xindicatorService = new xIndicatorService(_context);
                        field.SetConditionOfField(xindicatorService, _convertor, httpContext, _context, entryId, formId);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (xindicatorService.OrderBy(c => c.Title)).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.xProduct:
                        var productService = new xProductService(_context);
                        field.SetConditionOfField(productService, _convertor, httpContext, _context, entryId, formId);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (productService.OrderBy(c => c.xProductCategory.Title + " - " + c.Title)).ToList(c => new { Id = c.Id, Title = c.xProductCategory.Title + " - " + c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.cover:
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, new Dictionary<Guid, string>() } };
                    case xFieldDataType.printFormat:
                        var printformatService = new xPrintFormatService(_context);
                        field.SetConditionOfField(printformatService, _convertor, httpContext, _context, entryId, formId);
                        var printformats = (printformatService.Where(a => a.Type == xPrintFormatType.htmlRepresentation)).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title);
                        var printformathtmlService = new xPrintFormat_htmlService(_context);
                        field.SetConditionOfField(printformathtmlService, _convertor, httpContext, _context, entryId, formId);
                        var htmls = (printformats.Union((printformathtmlService).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title)).OrderBy(a => a.Value)).ToDictionary(a => a.Key, a => a.Value);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, htmls } };
                    case xFieldDataType.xWebsite:
                        var websiteService = new xWebsiteService(_context);
                        field.SetConditionOfField(websiteService, _convertor, httpContext, _context, entryId, formId);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (websiteService.OrderBy(c => c.Title)).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.xGateway:
                        var gatewayService = new xGatewayService(_context);
                        field.SetConditionOfField(gatewayService, _convertor, httpContext, _context, entryId, formId);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (gatewayService.OrderBy(c => c.Title)).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.listRelation:
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, (new xListItemService(_context).Where(c => c.xListId.ToString() == field.Relation).OrderBy(a => a.Order)).ToList(c => new { Id = c.Id, Title = c.Title }).ToDictionary(c => c.Id, c => c.Title) } };
                    case xFieldDataType.tableRelation:
                        string titleColumn = "";
                        if (field.TitleField.IsNullOrEmpty())
                        {
                            titleColumn = "Title";
                        }
                        else if (new xFieldService(_context).Any(a => a.Name == field.TitleField && "tbl_cf_" + a.xForm.Prefix + "_" + a.xForm.Name == field.Relation))
                        {
                            titleColumn = $"[{field.Relation}].[{field.TitleField}]";
                            var fieldName = field.TitleField;
                            var fieldRelation = field.Relation;
                            xField xfield = null;
                            while (true)
                            {
                                xfield = new xFieldService(_context).First(a => a.Name == fieldName && "tbl_cf_" + a.xForm.Prefix + "_" + a.xForm.Name == fieldRelation);
                                if (xfield.DataType != xFieldDataType.tableRelation) break;
                                titleColumn = $"(Select [{xfield.Relation}].[{xfield.TitleField}] from [{xfield.Relation}] where [{xfield.Relation}].Id = {titleColumn})";
                                fieldName = xfield.TitleField;
                                fieldRelation = xfield.Relation;
                            }
                            if (xfield.DataType == xFieldDataType.xIndicator)
                            {
                                titleColumn = $"(Select [tbl_cmn_xIndicator].[Title] from [tbl_cmn_xIndicator] where [tbl_cmn_xIndicator].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.listRelation)
                            {
                                titleColumn = $"(Select [tbl_mdl_xList].[Title] from [tbl_mdl_xList] where [tbl_mdl_xList].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.xOrg)
                            {
                                titleColumn = $"(Select [tbl_ifstr_xOrg].[Title] from [tbl_ifstr_xOrg] where [tbl_ifstr_xOrg].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.xProduct)
                            {
                                titleColumn = $"(Select [tbl_fince_xProduct].[Title] from [tbl_fince_xProduct] where [tbl_fince_xProduct].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.xGateway)
                            {
                                titleColumn = $"(Select [tbl_fince_xGateway].[Title] from [tbl_fince_xGateway] where [tbl_fince_xGateway].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.printFormat)
                            {
                                titleColumn = $"(Select [tbl_cmn_xPrintFormat].[Title] from [tbl_cmn_xPrintFormat] where [tbl_cmn_xPrintFormat].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.xWebsite)
                            {
                                titleColumn = $"(Select [tbl_prtl_xWebsite].[Title] from [tbl_prtl_xWebsite] where [tbl_prtl_xWebsite].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.orgPost)
                            {
                                titleColumn = $"(Select [tbl_ifstr_xOrgPost].[OrganizationalTitle] from [tbl_ifstr_xOrgPost] where [tbl_ifstr_xOrgPost].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.orgUnit)
                            {
                                titleColumn = $"(Select [tbl_ifstr_xOrgUnit].[Title] from [tbl_ifstr_xOrgUnit] where [tbl_ifstr_xOrgUnit].Id = {titleColumn})";
                            }
                            else if (xfield.DataType == xFieldDataType.xPeople)
                            {
                                titleColumn = $"(Select [tbl_ifstr_xPeople].[FirstName] + ' ' + [tbl_ifstr_xPeople].[LastName] from [tbl_ifstr_xPeople] where [tbl_ifstr_xPeople].Id = {titleColumn})";
                            }
                        }
                        else
                        {
                            titleColumn = field.TitleField;
                        }
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, ((DataTable)_context.SelectSql($"SELECT Id, {titleColumn} AS Title FROM {field.Relation}{(field.Conditions.IsNullOrEmpty() ? " WHERE IsRemoved = 0 " : $" WHERE IsRemoved = 0 AND ( {field.Conditions} ) ")} ORDER BY {(field.OrderDropDown.IsNullOrEmpty() ? $"{titleColumn} ASC" : field.OrderDropDown)}",
                            field.ConditionValues.IsNullOrEmpty() ? new Dictionary<string, string>() : field.ConditionValues.Split(';').Select(a => new { key = a.Split('=')[0].Trim(), value = xParser.ProcessInput(a.Split('=')[1].Trim(), formId ?? field.xFormId, entryId, _context, _convertor, httpContext) }).ToDictionary(a => a.key, a => a.value)).Data).AsEnumerable().ToDictionary(a => (Guid)a["Id"], a => a["Title"].ToString() ?? "") } };
                    case xFieldDataType.reportRelation:
                        string titleColumn2 = field.TitleField ?? "Title";
                        var result2 = xReportTool.GetReport(_convertor, _context, new Guid(field.Relation), isSystem ? GetReportType.system : GetReportType.sql, titleColumn2, false,
                            isSystem ? "" : (field.Conditions ?? ""), field.OrderDropDown.IsNullOrEmpty() ? $"[{titleColumn2}] ASC" : field.OrderDropDown, 0, 0, field.ConditionValues?.Split(';').ToDictionary(a => a.Split('=')[0].Trim(), a => xParser.ProcessInput(a.Split('=')[1], formId ?? field.xFormId, entryId, _context, _convertor, httpContext)) ?? new Dictionary<string, string>(), httpContext);
                        return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, ((xReportServiceDataHelper)result2.Data).dataTable.AsEnumerable().ToDictionary(a => (Guid)a["Id"], a => a[titleColumn2].ToString() ?? "") } };
                    default: return null;
                }
            }
            catch
            {
                return new Dictionary<Guid, Dictionary<Guid, string>>() { { xBasic.Common.Defaults.Guid, new Dictionary<Guid, string>() } };
            }
        }



        public static Dictionary<Guid, FieldInTabModelView>? GetTableColumns(this xField field, IDateConvertor dateConvertor, HttpContext httpContext, xContext _context, Guid? entryId = null, bool isSystem = false)
        {
            if (field.DataType == xFieldDataType.table)
            {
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
    }
}
