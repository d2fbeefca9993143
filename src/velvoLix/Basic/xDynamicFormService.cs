/*
 * Static entry point that turns dynamic form definitions into database work: each call builds a
 * new MSSqlEngine over the given context and forwards to it, so no state is kept between calls.
 * Writes run in a fixed order: validate, then convert to database format, then the engine's Insert
 * or Update. Reads come back as a DataTable and are mapped through each field's
 * ToCSharpFormatValue. The dictionary-based overloads first load the form's xField records by
 * case-insensitive name and copy the string values onto them. Schema, report, delete and raw SQL
 * methods pass isSaveChange and transaction through unchanged.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.IdentityModel.Tokens;
using Serilog.Events;
using System.Collections.Generic;
using System.Data;
using System.Net;
using xBasic.Common;
using xBasic.Interface;
using xBasic.Tools;
using velvoLix.Interface;
using velvoLix.Model.Module.Form;
using velvoLix.Service.Module.Form;
using xLogic.ServiceTools.Module.Form;

namespace velvoLix.Basic;

public class xDynamicFormService
{
    /// <summary>
    /// A fresh engine on every call; nothing is cached, so each method works only through the
    /// context it is handed.
    /// </summary>
    static IDatabaseEngine GetEngine(xContext context) => new Database.MSSqlEngine(context);
    /// <summary>
    /// Checks fields in list order and returns only the first failure. Example: an empty required
    /// field fails with its title in the message unless isDraft is true. A draft with a non-empty
    /// malformed value still fails, because the format check below does not depend on isDraft.
    /// </summary>
    public static xResult IsValidate(IList<xField> xFields, bool isDraft)
    {
        foreach (var xField in xFields)
        {
            //اگر پیش‌نویس ذحیره نمی‌شود
            if (!isDraft)
            {
                //اگر نباید خالی باشد اگر مقداری ثبت نشده باشد خطا می‌دهد
                if (xField.IsRequired)
                {
                    // A value counts as empty when it is null or its ToString() gives the empty
                    // string.
                    if (xField.Value == null || xField.Value.ToString() == "")
                    {
                        return new xResult(false, HttpStatusCode.BadRequest, xField.Title + " نمی‌تواند خالی باشد.");

                    }
                }
            }
            //اگر هیچ مقداری در فیلد ثتب نشده تست نمی‌شود
            if (xField.Value != null && xField.Value.ToString() != "")
            {
                //اگر فرمت درستی نوشته نشود خطا می‌دهد
                if (xFieldTool.IsValidate(xField) is false)
                {
                    // Uses the field's own InValidFeedback when it is set, otherwise a generic
                    // message built around the title.
                    return new xResult(false, HttpStatusCode.BadRequest, xField.InValidFeedback.IsNullOrEmpty() ? "لطفا " + xField.Title + " را به درستی وارد کنید." : xField.InValidFeedback);
                }
            }
        }
        return new xResult(xResultDefaults.Succed);
    }
    /// <summary>
    /// Overwrites each field's Value in place. IsValidate has to run before this, because
    /// afterwards the values are in database form rather than as entered.
    /// </summary>
    public static void ToDatabaseFormat(IList<xField> xFields)
    {
        foreach (var xField in xFields)
        {
            xField.Value = xFieldTool.ToDatabaseFormatValue(xField);
        }
    }

    /// <summary>
    /// Maps only the first row into a column-name to value dictionary; other rows are ignored and
    /// an empty table gives an empty dictionary. Columns are matched to fields by exact,
    /// case-sensitive name. A column with no matching field, or whose conversion returns null,
    /// keeps the raw cell value. Example: columns Id and Price with only a Price field give Id as
    /// stored and Price converted.
    /// </summary>
    public static Dictionary<string,object> ToCSharpFormat(DataTable dt, IList<xField> xFields, IDateConvertor convertor,xContext context)
    {
        if (dt.Rows.Count == 0)
        {
            return new Dictionary<string, object>();
        }
        var data = new Dictionary<string, object>();
        for (int i = 0; i < dt.Columns.Count; i++)
        {
            data.Add(dt.Columns[i].ColumnName, xFields.FirstOrDefault(a=>a.Name == dt.Columns[i].ColumnName)?.ToCSharpFormatValue(dt.Rows[0].ItemArray[i],convertor,context) ?? dt.Rows[0].ItemArray[i]);
        }
        return data;
    }

    #region Table
    /// <summary>
    /// Schema changes go to the engine with no validation here; isSaveChange and transaction let
    /// the caller decide when to commit and whether to join an open transaction.
    /// </summary>
    public static xResult CreateTable(xContext context, xForm form, bool isSaveChange = true, IDbContextTransaction? transaction = null) => GetEngine(context).CreateTable(form, isSaveChange, transaction);
    public static xResult AddColumn(xContext context, xForm form, xField xField, bool isSaveChange = true, IDbContextTransaction? transaction = null) => GetEngine(context).AddColumn(form, xField, isSaveChange, transaction);
    public static xResult ChangeTypeColumn(xContext context, xForm form, xField xField, bool isSaveChange = true, IDbContextTransaction? transaction = null) => GetEngine(context).ChangeTypeColumn(form, xField, isSaveChange, transaction);
    public static xResult RenameColumn(xContext context, xForm form, xField xField, string oldName, string newName, bool isSaveChange = true, IDbContextTransaction? transaction = null) => GetEngine(context).RenameColumn(form, xField, oldName, newName, isSaveChange, transaction);
    public static xResult DropColumn(xContext context, xForm form, xField xField, bool isSaveChange = true, IDbContextTransaction? transaction = null) => GetEngine(context).DropColumn(form, xField, isSaveChange, transaction);
    #endregion

    #region Report
    public static xResult CreateReport(xContext context, xForm form, bool isSaveChange = true, IDbContextTransaction? transaction = null) => GetEngine(context).CreateReport(form, isSaveChange, transaction);
    #endregion

    #region Crud
    /// <summary>
    /// On a validation failure nothing reaches the engine and the failing result is returned as is;
    /// otherwise the row is inserted under a newly generated Guid.
    /// </summary>
    public static xResult Insert(xContext context, xForm form, List<xField> xFields, bool isDraft = false, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
    {
        xResult result = IsValidate(xFields, isDraft);
        if (!result.IsSucced) return result;
        ToDatabaseFormat(xFields);
        return GetEngine(context).Insert(form, xFields, Guid.NewGuid(), isDraft, isSaveChange, transaction, eventLevel);
    }
    /// <summary>
    /// Same sequence as the overload above, but the caller supplies the row Id.
    /// </summary>
    public static xResult Insert(xContext context, xForm form, List<xField> xFields,Guid id, bool isDraft = false, bool isSaveChange = true, IDbContextTransaction? transaction = null,LogEventLevel eventLevel = LogEventLevel.Verbose)
    {
        xResult result = IsValidate(xFields, isDraft);
        if (!result.IsSucced) return result;
        ToDatabaseFormat(xFields);
        return GetEngine(context).Insert(form, xFields, id, isDraft, isSaveChange, transaction, eventLevel);
    }

    /// <summary>
    /// Keys are lower-cased before matching, so two keys that differ only in case make ToDictionary
    /// throw. Only keys that match a field of form fid survive; extra keys are dropped. The loaded
    /// xField objects get their Value set in place.
    /// </summary>
    static List<xField> convertFields(xContext context, Guid fid, Dictionary<string,string> fields)
    {
        var tolowerFields = fields.Select(a => new { Key = a.Key.ToLower(), Value = a.Value }).ToDictionary(a => a.Key, a => a.Value);
        HashSet<string> fieldsName = tolowerFields.Keys.ToHashSet();
        // The ToList() before Select ends the service query, so the Value assignment runs on
        // loaded objects.
        List<xField> xFields = new xFieldService(context).Where(a => a.xFormId == fid && fieldsName.Contains(a.Name.ToLower())).ToList().Select(a =>
        {
            a.Value = tolowerFields[a.Name.ToLower()];
            return a;
        }).ToList();
        return xFields;
    }

    public static xResult Insert(xContext context, xForm form, Dictionary<string,string> fields, bool isDraft = false, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
    {
        List<xField> xFields = convertFields(context, form.Id, fields);
        return Insert(context, form, xFields,isDraft, isSaveChange, transaction, eventLevel);
    }
    /// <summary>
    /// The engine's Update takes id before the fields, the reverse of this signature.
    /// </summary>
    public static xResult Update(xContext context, xForm form, List<xField> xFields,Guid id, bool isDraft = false, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
    {
        xResult result = IsValidate(xFields, isDraft);
        if (!result.IsSucced) return result;
        ToDatabaseFormat(xFields);
        return GetEngine(context).Update(form, id, xFields, isDraft, isSaveChange, transaction, eventLevel);
    }
    /// <summary>
    /// Finds matching Ids, with condition placed into the SELECT text and conditionParams sent as
    /// parameters, then updates each row separately. A failed row does not stop the loop, and each
    /// row's result is keyed by its Id.
    /// </summary>
    public static Dictionary<Guid,xResult> Update(xContext context, xForm form, Dictionary<string,string> xFields,string condition,Dictionary<string,string> conditionParams, bool isDraft = false, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
    {

        DataRowCollection? result = ((DataTable?)SelectSql(context, $"SELECT Id FROM {form.TableName} WHERE {condition}",conditionParams).Data)?.Rows;

        List<xField> fileds = convertFields(context, form.Id,xFields);

        Dictionary<Guid,xResult> results = new();
        // A null row collection falls back to an empty array, so in that case the method returns
        // an empty dictionary.
        foreach (DataRow row in (System.Collections.IEnumerable?)result ?? Array.Empty<DataRow>())
        {
            // The cast throws unless the Id column holds a Guid.
            Guid id = (Guid)row["Id"];
            results.Add(id,Update(context, form, fileds, id, isDraft, isSaveChange, transaction, eventLevel));
        }


        return results;
    }

    public static xResult Delete(xContext context, xForm form, Guid id, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose) => GetEngine(context).Delete(form, id, isSaveChange, transaction, eventLevel);
    /// <summary>
    /// Looks up one row by Id with IsRemoved false, using nameof on xForm for the column names.
    /// Returns the raw DataRow, or null when the lookup fails or finds nothing.
    /// </summary>
    public static DataRow? Model(xContext context, xForm form, IList<xField> fields, IDateConvertor convertor, Guid id, LogEventLevel eventLevel = LogEventLevel.Verbose)
    {
        xResult result = GetEngine(context).Find(form, [
            new(){PropertyName = nameof(xForm.Id),PropertyValue = id},
            new(){PropertyName = nameof(xForm.IsRemoved),PropertyValue = false},
            ], eventLevel);
        if (!result.IsSucced || ((DataTable)result.Data).Rows.Count == 0) return null;
        return ((DataTable)result.Data).Rows[0];
    }
    /// <summary>
    /// A successful search with no rows still returns success, carrying an empty dictionary; only
    /// the first matching row is converted.
    /// </summary>
    public static xResult Find(xContext context, xForm form, IList<xField> fields, IDateConvertor convertor, List<xFilterOption> xFilterOptions, LogEventLevel eventLevel = LogEventLevel.Verbose)
    {
        xResult result = GetEngine(context).Find(form, xFilterOptions, eventLevel);
        if (!result.IsSucced) return result;
        return new xResult(xResultDefaults.Succed)
        {
            Data = ToCSharpFormat((DataTable)result.Data, fields, convertor, context)
        };
    }
    /// <summary>
    /// Returns the engine result unchanged, with no format conversion.
    /// </summary>
    public static xResult GetAll(xContext context, xForm form, LogEventLevel eventLevel = LogEventLevel.Verbose) => GetEngine(context).GetAll(form, eventLevel);
    #endregion

    #region SQL Query
    public static xResult SelectSql(xContext context, string sql, LogEventLevel eventLevel = LogEventLevel.Verbose) => GetEngine(context).SelectSql(sql, eventLevel);
    public static xResult ExcSql(xContext context, string sql, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose) => GetEngine(context).ExcSql(sql, isSaveChange, transaction, eventLevel);
    public static xResult ExcSql(xContext context, string sql, Dictionary<string, string> inputs, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose) => GetEngine(context).ExcSql(sql, inputs, isSaveChange, transaction, eventLevel);
    public static xResult GetDataProcedure(xContext context, string procedureName, Dictionary<string, string> inputs, LogEventLevel eventLevel = LogEventLevel.Verbose) => GetEngine(context).GetDataProcedure(procedureName, inputs, eventLevel);
    public static xResult ExcProcedure(xContext context, string procedureName, Dictionary<string, string> inputs, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose) => GetEngine(context).ExcProcedure(procedureName, inputs, isSaveChange, transaction, eventLevel);
    public static xResult CallFunction(xContext context, string functionName, Dictionary<string, string> inputs, LogEventLevel eventLevel = LogEventLevel.Verbose)
    {
        IDatabaseEngine _engine = GetEngine(context);
        return _engine.SelectSql($"SELECT dbo.[{functionName?.Replace("]", "]]")}]({string.Join(", ", inputs.Keys.Select(a => "@" + a))}) AS Result", inputs, eventLevel);
    }

    public static xResult SelectSql(xContext context, string sql, Dictionary<string,string> parameters,LogEventLevel eventLevel = LogEventLevel.Verbose) => GetEngine(context).SelectSql(sql, parameters, eventLevel);
    #endregion

}
