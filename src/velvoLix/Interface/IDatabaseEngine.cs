/*
 * Contract for a database back end that runs a dynamic form's schema changes, row operations and
 * raw SQL. Form and field definitions drive table and column work. Rows are addressed by Guid,
 * results come back wrapped in xResult, and SQL inputs are passed as string-to-string
 * dictionaries.
 */
using Microsoft.EntityFrameworkCore.Storage;
using Serilog.Events;
using xBasic.Common;
using xBasic.Tools;
using velvoLix.Model.Module.Form;

namespace velvoLix.Interface
{
    public interface IDatabaseEngine
    {
        string ConnectionString { get; }

        /// <summary>
        /// isSaveChange and transaction let a caller defer the commit or join a transaction that is
        /// already open.
        /// </summary>
        xResult CreateTable(xForm xForm, bool isSaveChange = true, IDbContextTransaction? transaction = null);
        xResult AddColumn(xForm xForm, xField xField, bool isSaveChange = true, IDbContextTransaction? transaction = null);
        xResult ChangeTypeColumn(xForm xForm, xField xField, bool isSaveChange = true, IDbContextTransaction? transaction = null);
        xResult RenameColumn(xForm xForm, xField xField, string oldName, string newName, bool isSaveChange = true, IDbContextTransaction? transaction = null);
        xResult DropColumn(xForm xForm, xField xField, bool isSaveChange = true, IDbContextTransaction? transaction = null);
        xResult CreateReport(xForm xForm, bool isSaveChange = true, IDbContextTransaction? transaction = null);

        /// <summary>
        /// Insert takes fields before id and Update takes id before fields. The caller supplies the
        /// id, and xDynamicFormService validates and converts the fields before calling either one.
        /// </summary>
        xResult Insert(xForm xForm, IList<xField> fields, Guid id, bool isDraft, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);
        xResult Update(xForm xForm, Guid id, IList<xField> fields, bool isDraft, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);
        xResult Delete(xForm xForm, Guid id, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);
        xResult Find(xForm xForm, List<xFilterOption> xFilterOptions, LogEventLevel eventLevel = LogEventLevel.Verbose);
        xResult GetAll(xForm xForm, LogEventLevel eventLevel = LogEventLevel.Verbose);

        xResult SelectSql(string sql, LogEventLevel eventLevel = LogEventLevel.Verbose);
        xResult ExcSql(string sql, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);
        xResult ExcSql(string sql, Dictionary<string, string> inputs, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);
        /// <summary>
        /// parameters is optional here; a call with only sql and a LogEventLevel binds to the
        /// earlier two-argument overload.
        /// </summary>
        xResult SelectSql(string sql, Dictionary<string, string>? parameters = null, LogEventLevel eventLevel = LogEventLevel.Verbose);
        xResult GetDataProcedure(string procedureName, Dictionary<string, string> inputs, LogEventLevel eventLevel = LogEventLevel.Verbose);
        xResult ExcProcedure(string procedureName, Dictionary<string, string> inputs, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose);
    }
}
