/*
 * Builds and runs T-SQL for the tables behind user-defined forms: DDL for tables, columns and
 * report views, soft-delete CRUD, filtered reads, and raw queries and procedures. Every public
 * method funnels into two helpers: Write for commands that change data, and Read, which loads rows
 * into a DataTable. Both build the command with Command, which binds each dictionary entry as @Key
 * with a type mapping taken from its value, and execute it through ParameterObject on the
 * context's relational connection. Identifiers always pass through Quote, and every outcome is
 * logged and returned as an xResult rather than thrown.
 */
using System.Collections;
using System.Data;
using System.Net;
using System.Text;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Serilog.Events;
using xBasic.Common;
using xBasic.Tools;
using velvoLix.Basic;
using velvoLix.Interface;
using velvoLix.Model.Module.Form;
using velvoLix.Model.Security;
using velvoLix.Service.Module.Form;

namespace velvoLix.Database;

/// <summary>
/// The tables of user-defined forms on SQL Server, in T-SQL. Commands go through the context's
/// connection, so they join its current transaction and pass its interceptors. Every write joins
/// the passed or current transaction (or begins one) and commits only when isSaveChange is true,
/// as xModelManager does; a failed write rolls it back. Values always travel as parameters.
/// </summary>
public class MSSqlEngine : IDatabaseEngine
{
    /// <summary>
    /// The only state; commands, connection and transactions all come from it, so the engine is
    /// usable only as long as its context is.
    /// </summary>
    private readonly xContext context;

    public MSSqlEngine(xContext context)
    {
        this.context = context;
    }

    /// <summary>
    /// Empty text, not null, when the context has no connection string.
    /// </summary>
    public string ConnectionString => context.Database.GetConnectionString() ?? "";

    /// <summary>
    /// Brackets the name and doubles any closing bracket inside it, so the name stays one
    /// identifier: a]b becomes [a]]b].
    /// </summary>
    private static string Quote(string name) => "[" + name.Replace("]", "]]") + "]";

    /// <summary>
    /// Every form table is in the dbo schema; a form with TableName T maps to [dbo].[T].
    /// </summary>
    private static string TableOf(xForm xForm) => "[dbo]." + Quote(xForm.TableName);

    /// <summary>
    /// CreateTable, AddColumn and ChangeTypeColumn all take their column type from here, so they
    /// always agree for the same field. Text and any data type not listed fall to nvarchar(max).
    /// </summary>
    private static string ColumnType(xField xField)
    {
        switch (xField.DataType)
        {
            case xFieldDataType.Int: return "int";
            case xFieldDataType.Decimal:
            case xFieldDataType.Currency: return "decimal(18, 2)";
            case xFieldDataType.SDate:
            case xFieldDataType.MDate: return "datetime2";
            case xFieldDataType.Time: return "time";
            case xFieldDataType.Bool: return "bit";
            case xFieldDataType.Guid:
            case xFieldDataType.xPeople:
            case xFieldDataType.xOrgPost:
            case xFieldDataType.xOrgUnit:
            case xFieldDataType.List:
            case xFieldDataType.Parent:
            case xFieldDataType.Report:
            case xFieldDataType.Org:
            case xFieldDataType.IndicatorList:
            case xFieldDataType.Product:
            case xFieldDataType.Website:
            case xFieldDataType.Gateways:
            case xFieldDataType.PrintFormat:
            case xFieldDataType.xCover:
                // Several chosen Ids are kept as comma-separated text.
                return xField.IsMultipleSelect ? "nvarchar(max)" : "uniqueidentifier";
            default: return "nvarchar(max)";
        }
    }

    private IRelationalCommand Command(string sql, Dictionary<string, object?> parameters)
    {
        var command = context.GetService<IRelationalCommandBuilderFactory>().Create().Append(sql);
        var mappings = context.GetService<IRelationalTypeMappingSource>();
        foreach (var parameter in parameters)
            command.AddParameter(parameter.Key, "@" + parameter.Key, mappings.FindMapping(parameter.Value?.GetType() ?? typeof(string))!, true);
        return command.Build();
    }

    /// <summary>
    /// Pairs the command with the context's connection and diagnostics logger. Values are matched
    /// to parameters by Key, so the dictionary given here must be the one given to Command.
    /// </summary>
    private RelationalCommandParameterObject ParameterObject(Dictionary<string, object?> parameters) =>
        new(context.GetService<IRelationalConnection>(), parameters, null, context, context.GetService<IRelationalCommandDiagnosticsLogger>());

    /// <summary>
    /// Null input becomes an empty parameter set; values stay strings, so SQL Server converts them
    /// where they meet typed columns.
    /// </summary>
    private static Dictionary<string, object?> ToObjects(Dictionary<string, string>? inputs) =>
        (inputs ?? new()).ToDictionary(a => a.Key, a => (object?)a.Value);

    /// <summary>
    /// Runs a command that changes the database. With mustChangeRow, a command that changes no row
    /// (an Id that is not there) fails with 404.
    /// </summary>
    private xResult Write(string sql, Dictionary<string, object?> parameters, bool isSaveChange, IDbContextTransaction? transaction, LogEventLevel eventLevel, string operation, Guid? entityId = null, object? data = null, bool mustChangeRow = false)
    {
        // Takes the caller's transaction, else the context's current one, else begins a new one,
        // which then stays current on the context so later writes join it until it is committed.
        transaction ??= context.Database.CurrentTransaction ?? context.Database.BeginTransaction();

        // A transaction that has already ended no longer reports a connection; it is disposed and
        // a fresh one begun so the command still runs inside a transaction.
        if (transaction.GetDbTransaction().Connection == null)
        {
            transaction.Dispose();
            transaction = context.Database.BeginTransaction();
        }

        try
        {
            // Returns the number of rows the command changed; only calls with mustChangeRow look
            // at it, so DDL and raw commands do not depend on this count.
            var rows = Command(sql, parameters).ExecuteNonQuery(ParameterObject(parameters));
            // Update and Delete set mustChangeRow, so an Id with no row is rolled back and
            // returned as a 404 with a not-found message instead of a quiet success.
            if (mustChangeRow && rows == 0)
            {
                if (transaction.GetDbTransaction().Connection != null)
                    transaction.Rollback();
                xLoger.Log(LogEventLevel.Error, xLogType.Data, xResultType.Failed, operation + " found no row", entityId: entityId, description: sql);
                return new xResult(false, HttpStatusCode.NotFound, "رکورد مورد نظر یافت نشد");
            }

            // With isSaveChange false the change stays pending in the open transaction: the caller
            // must commit it, or a later Write with isSaveChange true commits all pending work
            // together.
            if (isSaveChange)
                transaction.Commit();

            xLoger.Log(eventLevel, xLogType.Data, xResultType.Success, operation + " succeeded", entityId: entityId, description: sql);
            return new xResult(xResultDefaults.Succed) { Data = data };
        }
        catch (Exception ex)
        {
            // Rolls back only while the transaction still has a connection, so a transaction that
            // has already ended is not touched again inside the catch.
            if (transaction.GetDbTransaction().Connection != null)
                transaction.Rollback();
            xLoger.Log(LogEventLevel.Error, xLogType.Data, xResultType.Exception, operation + " failed", entityId: entityId, description: sql, exception: ex);
            // The exception's message becomes the result text; no exception leaves this method.
            return new xResult(false, HttpStatusCode.InternalServerError, ex.Message);
        }
    }

    private xResult Read(string sql, Dictionary<string, object?> parameters, LogEventLevel eventLevel)
    {
        try
        {
            // The reader is disposed at the end of the block, which frees the connection for the
            // next command.
            using var reader = Command(sql, parameters).ExecuteReader(ParameterObject(parameters));
            var table = new DataTable();
            // Load reads every row of the first result set and takes the column names and types
            // from the reader.
            table.Load(reader.DbDataReader);

            xLoger.Log(eventLevel, xLogType.Data, xResultType.Success, "Select query succeeded", description: sql);
            return new xResult(xResultDefaults.Succed) { Data = table };
        }
        catch (Exception ex)
        {
            xLoger.Log(LogEventLevel.Error, xLogType.Data, xResultType.Exception, "Select query failed", description: sql, exception: ex);
            return new xResult(false, HttpStatusCode.InternalServerError, ex.Message);
        }
    }

    #region Table
    /// <summary>
    /// The form's table: Id, the xModel columns, RowNum for table forms and one column per field
    /// that is not removed.
    /// </summary>
    public xResult CreateTable(xForm xForm, bool isSaveChange = true, IDbContextTransaction? transaction = null)
    {
        // Every form table starts with the xModel columns, so the soft delete and the CreatedOn
        // ordering that Find relies on work on it.
        var columns = new List<string> { "[Id] uniqueidentifier NOT NULL PRIMARY KEY", "[CreatedOn] datetime2 NOT NULL", "[UpdatedOn] datetime2 NULL", "[RemovedOn] datetime2 NULL", "[IsRemoved] bit NOT NULL" };
        if (xForm.FormType == xFormType.Table)
            columns.Add("[RowNum] int NULL");
        // Fields are read in their Order and removed ones are skipped. For a table form with
        // fields Name (text) and Age (Int), the column list ends with [RowNum] int NULL, [Name]
        // nvarchar(max) NULL, [Age] int NULL.
        foreach (var xField in new xFieldService(context).Where(a => a.xFormId == xForm.Id && !a.IsRemoved).OrderBy(a => a.Order).ToList())
            columns.Add($"{Quote(xField.Name)} {ColumnType(xField)} NULL");

        // No parameters: the statement holds only quoted names and fixed types. The log entry is
        // tied to the form's Id.
        return Write($"CREATE TABLE {TableOf(xForm)} ({string.Join(", ", columns)})", new(), isSaveChange, transaction, LogEventLevel.Information, "Create table", xForm.Id);
    }

    public xResult AddColumn(xForm xForm, xField xField, bool isSaveChange = true, IDbContextTransaction? transaction = null) =>
        Write($"ALTER TABLE {TableOf(xForm)} ADD {Quote(xField.Name)} {ColumnType(xField)} NULL", new(), isSaveChange, transaction, LogEventLevel.Information, "Add column", xField.Id);

    public xResult ChangeTypeColumn(xForm xForm, xField xField, bool isSaveChange = true, IDbContextTransaction? transaction = null) =>
        Write($"ALTER TABLE {TableOf(xForm)} ALTER COLUMN {Quote(xField.Name)} {ColumnType(xField)} NULL", new(), isSaveChange, transaction, LogEventLevel.Information, "Change column type", xField.Id);

    /// <summary>
    /// sp_rename takes the object as table.column text, for example [dbo].[T].[OldName], while the
    /// new name is passed bare because sp_rename keeps any brackets in it as part of the name.
    /// </summary>
    public xResult RenameColumn(xForm xForm, xField xField, string oldName, string newName, bool isSaveChange = true, IDbContextTransaction? transaction = null) =>
        Write("EXEC sp_rename @ObjectName, @NewName, 'COLUMN'", new() { { "ObjectName", $"{TableOf(xForm)}.{Quote(oldName)}" }, { "NewName", newName } }, isSaveChange, transaction, LogEventLevel.Information, "Rename column", xField.Id);

    /// <summary>
    /// Dropping the column removes its values from every row, removed rows included.
    /// </summary>
    public xResult DropColumn(xForm xForm, xField xField, bool isSaveChange = true, IDbContextTransaction? transaction = null) =>
        Write($"ALTER TABLE {TableOf(xForm)} DROP COLUMN {Quote(xField.Name)}", new(), isSaveChange, transaction, LogEventLevel.Information, "Drop column", xField.Id);
    #endregion

    #region Report
    /// <summary>
    /// The view a report of the form reads (its SqlScript): the rows of the form's table that are
    /// not removed. Data is the view's name.
    /// </summary>
    public xResult CreateReport(xForm xForm, bool isSaveChange = true, IDbContextTransaction? transaction = null)
    {
        // The view name joins a fixed prefix, the form's Prefix and its Name: Prefix hr and Name
        // Leave give vw_cf_hr_Leave.
        var viewName = "vw_cf_" + xForm.Prefix + "_" + xForm.Name;
        // CREATE OR ALTER lets a second call replace the view instead of failing because it
        // exists; Data carries the view name back to the caller.
        return Write($"CREATE OR ALTER VIEW [dbo].{Quote(viewName)} AS SELECT * FROM {TableOf(xForm)} WHERE [IsRemoved] = 0", new(), isSaveChange, transaction, LogEventLevel.Information, "Create report", xForm.Id, viewName);
    }
    #endregion

    #region Crud
    public xResult Insert(xForm xForm, IList<xField> fields, Guid id, bool isDraft, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
    {
        // CreatedOn comes from the application's clock in UTC, not from the server.
        var parameters = new Dictionary<string, object?> { { "Id", id }, { "CreatedOn", DateTime.UtcNow } };
        var columns = new List<string> { "[Id]", "[CreatedOn]", "[IsRemoved]" };
        var values = new List<string> { "@Id", "@CreatedOn", "0" };
        // Columns take the quoted field names and values take positional parameters, so a field
        // name never becomes a parameter name. With fields A and B the command reads INSERT INTO
        // [dbo].[T] ([Id], [CreatedOn], [IsRemoved], [A], [B]) VALUES (@Id, @CreatedOn, 0, @p0,
        // @p1).
        for (int i = 0; i < fields.Count; i++)
        {
            columns.Add(Quote(fields[i].Name));
            values.Add("@p" + i);
            parameters.Add("p" + i, fields[i].Value);
        }

        // Data is the new row's Id.
        return Write($"INSERT INTO {TableOf(xForm)} ({string.Join(", ", columns)}) VALUES ({string.Join(", ", values)})", parameters, isSaveChange, transaction, eventLevel, "Insert", id, id);
    }

    public xResult Update(xForm xForm, Guid id, IList<xField> fields, bool isDraft, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose)
    {
        // UpdatedOn is always set, so even an empty field list changes the row and passes the
        // row-count check.
        var parameters = new Dictionary<string, object?> { { "Id", id }, { "UpdatedOn", DateTime.UtcNow } };
        var sets = new List<string> { "[UpdatedOn] = @UpdatedOn" };
        for (int i = 0; i < fields.Count; i++)
        {
            sets.Add($"{Quote(fields[i].Name)} = @p{i}");
            parameters.Add("p" + i, fields[i].Value);
        }

        // Only the listed fields change; columns not passed keep their values.
        return Write($"UPDATE {TableOf(xForm)} SET {string.Join(", ", sets)} WHERE [Id] = @Id", parameters, isSaveChange, transaction, eventLevel, "Update", id, id, true);
    }

    /// <summary>
    /// Soft delete, as for every xModel: the row stays, marked removed.
    /// </summary>
    public xResult Delete(xForm xForm, Guid id, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose) =>
        Write($"UPDATE {TableOf(xForm)} SET [IsRemoved] = 1, [RemovedOn] = @RemovedOn WHERE [Id] = @Id", new() { { "Id", id }, { "RemovedOn", DateTime.UtcNow } }, isSaveChange, transaction, eventLevel, "Delete", id, id, true);

    /// <summary>
    /// Rows of the form's table chosen by the filters (all joined with AND), with their ordering,
    /// paging (PropertyValue rows skipped, PropertyOtherValue rows taken), top, distinct or count.
    /// </summary>
    public xResult Find(xForm xForm, List<xFilterOption> xFilterOptions, LogEventLevel eventLevel = LogEventLevel.Verbose)
    {
        // Each filter option either adds a condition or sets one clause of the SELECT; the parts
        // are collected here and joined once at the end.
        var parameters = new Dictionary<string, object?>();
        var conditions = new List<string>();
        string columns = "*", distinct = "", top = "", order = "", paging = "";
        // The counter moves for every option, used or not, so names never clash: the third option
        // always gets p2, and its extra values p2_1 or p2_0, p2_1 and so on.
        var i = 0;
        foreach (var option in xFilterOptions.CustomSort())
        {
            var column = Quote(option.PropertyName ?? "");
            var name = "p" + i++;
            switch (option.FilterOperator)
            {
                // A comparison with NULL never matches in SQL, so a null value turns Equal into IS
                // NULL, and NotEqual below into IS NOT NULL.
                case FilterOperator.Equal when option.PropertyValue == null:
                case FilterOperator.IsNull:
                    conditions.Add($"{column} IS NULL");
                    break;
                case FilterOperator.NotEqual when option.PropertyValue == null:
                case FilterOperator.IsNotNull:
                    conditions.Add($"{column} IS NOT NULL");
                    break;
                case FilterOperator.Equal:
                case FilterOperator.NotEqual:
                case FilterOperator.Greater:
                case FilterOperator.GreaterEqual:
                case FilterOperator.Lower:
                case FilterOperator.LowerEqual:
                    var comparison = option.FilterOperator switch
                    {
                        FilterOperator.Equal => "=",
                        FilterOperator.NotEqual => "<>",
                        FilterOperator.Greater => ">",
                        FilterOperator.GreaterEqual => ">=",
                        FilterOperator.Lower => "<",
                        _ => "<="
                    };
                    conditions.Add($"{column} {comparison} @{name}");
                    parameters.Add(name, option.PropertyValue);
                    break;
                // The value is wrapped in % for a substring match: ab gives %ab%.
                case FilterOperator.Like:
                case FilterOperator.Contains:
                    conditions.Add($"{column} LIKE @{name}");
                    parameters.Add(name, "%" + option.PropertyValue + "%");
                    break;
                case FilterOperator.StartLike:
                    conditions.Add($"{column} LIKE @{name}");
                    parameters.Add(name, option.PropertyValue + "%");
                    break;
                case FilterOperator.EndLike:
                    conditions.Add($"{column} LIKE @{name}");
                    parameters.Add(name, "%" + option.PropertyValue);
                    break;
                // BETWEEN includes both ends; PropertyValue is the lower bound and
                // PropertyOtherValue the upper.
                case FilterOperator.Between:
                    conditions.Add($"{column} BETWEEN @{name} AND @{name}_1");
                    parameters.Add(name, option.PropertyValue);
                    parameters.Add(name + "_1", option.PropertyOtherValue);
                    break;
                case FilterOperator.InList:
                    // A collection other than a string is used item by item; anything else is read
                    // as comma-separated text, so "a, b" gives @p0_0 and @p0_1 holding a and b. A
                    // null value reads as empty text and yields one empty-string item.
                    var items = option.PropertyValue is IEnumerable list and not string ? list.Cast<object?>().ToList() : (option.PropertyValue?.ToString() ?? "").Split(',').Select(a => (object?)a.Trim()).ToList();
                    var names = new List<string>();
                    for (int j = 0; j < items.Count; j++)
                    {
                        names.Add($"@{name}_{j}");
                        parameters.Add($"{name}_{j}", items[j]);
                    }
                    // T-SQL rejects an empty IN list, so an empty collection becomes a condition
                    // no row meets.
                    conditions.Add(names.Count == 0 ? "1 = 0" : $"{column} IN ({string.Join(", ", names)})");
                    break;
                // A later ordering option replaces an earlier one; only one ORDER BY column is
                // kept.
                case FilterOperator.OrderBy:
                    order = $" ORDER BY {column} ASC";
                    break;
                case FilterOperator.OrderByDesc:
                    order = $" ORDER BY {column} DESC";
                    break;
                case FilterOperator.Top:
                    // The parentheses let TOP take a parameter. The value is converted to int
                    // here, before Read, so a value that is not a number throws from Find itself.
                    top = $"TOP (@{name}) ";
                    parameters.Add(name, System.Convert.ToInt32(option.PropertyValue));
                    break;
                // Count replaces the selected columns, so the one row returned has a single column
                // named Count.
                case FilterOperator.Count:
                    columns = "COUNT(*) AS [Count]";
                    break;
                // With a property name only that column is selected distinct; without one, whole
                // rows are made distinct.
                case FilterOperator.Distinct:
                    distinct = "DISTINCT ";
                    if (!string.IsNullOrEmpty(option.PropertyName))
                        columns = column;
                    break;
                case FilterOperator.PagingOffsetRows:
                    // T-SQL pages only an ordered result.
                    if (order == "")
                        order = " ORDER BY [CreatedOn] DESC";
                    // PropertyValue rows are skipped and PropertyOtherValue rows returned: 20 and
                    // 10 give rows 21 to 30 of the ordered result.
                    paging = $" OFFSET @{name} ROWS FETCH NEXT @{name}_1 ROWS ONLY";
                    parameters.Add(name, System.Convert.ToInt32(option.PropertyValue));
                    parameters.Add(name + "_1", System.Convert.ToInt32(option.PropertyOtherValue));
                    break;
            }
        }

        // Operators not handled above add nothing. Removed rows are returned as well unless a
        // filter on IsRemoved is given.
        var where = conditions.Count == 0 ? "" : " WHERE " + string.Join(" AND ", conditions);
        // The parts fall in T-SQL order: SELECT, DISTINCT, TOP, columns, FROM, WHERE, ORDER BY,
        // then OFFSET and FETCH.
        return Read($"SELECT {distinct}{top}{columns} FROM {TableOf(xForm)}{where}{order}{paging}", parameters, eventLevel);
    }

    /// <summary>
    /// Every row of the form's table that is not removed.
    /// </summary>
    public xResult GetAll(xForm xForm, LogEventLevel eventLevel = LogEventLevel.Verbose) =>
        Read($"SELECT * FROM {TableOf(xForm)} WHERE [IsRemoved] = 0", new(), eventLevel);
    #endregion

    #region SQL Query
    /// <summary>
    /// The text runs as given with no parameters, so any values must already be part of it.
    /// </summary>
    public xResult SelectSql(string sql, LogEventLevel eventLevel = LogEventLevel.Verbose) => Read(sql, new(), eventLevel);

    public xResult SelectSql(string sql, Dictionary<string, string>? parameters = null, LogEventLevel eventLevel = LogEventLevel.Verbose) => Read(sql, ToObjects(parameters), eventLevel);

    /// <summary>
    /// Runs text that changes data under the same transaction rules as the form writes; its row
    /// count is not checked.
    /// </summary>
    public xResult ExcSql(string sql, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose) =>
        Write(sql, new(), isSaveChange, transaction, eventLevel, "Execute query");

    public xResult ExcSql(string sql, Dictionary<string, string> inputs, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose) =>
        Write(sql, ToObjects(inputs), isSaveChange, transaction, eventLevel, "Execute query");

    private static string ProcedureCall(string procedureName, Dictionary<string, string> inputs) =>
        $"EXEC [dbo].{Quote(procedureName)} {string.Join(", ", inputs.Keys.Select(a => $"@{a} = @{a}"))}";

    /// <summary>
    /// Runs a stored procedure and gives its result as text in Data: the first column of its rows
    /// joined (SQL Server splits a long FOR JSON result over several rows).
    /// </summary>
    public xResult GetDataProcedure(string procedureName, Dictionary<string, string> inputs, LogEventLevel eventLevel = LogEventLevel.Verbose)
    {
        // Goes through SelectSql, so a failure comes back as its failed result unchanged.
        var result = SelectSql(ProcedureCall(procedureName, inputs), inputs, eventLevel);
        if (!result.IsSucced)
            return result;
        var text = new StringBuilder();
        // The first cell of each row is appended in order; a procedure that returns no rows gives
        // empty text, and a NULL cell adds nothing.
        foreach (DataRow row in ((DataTable)result.Data!).Rows)
            text.Append(row[0]);
        result.Data = text.ToString();
        return result;
    }

    /// <summary>
    /// Unlike GetDataProcedure, any rows are discarded; only success or failure is reported, under
    /// the write transaction rules.
    /// </summary>
    public xResult ExcProcedure(string procedureName, Dictionary<string, string> inputs, bool isSaveChange = true, IDbContextTransaction? transaction = null, LogEventLevel eventLevel = LogEventLevel.Verbose) =>
        Write(ProcedureCall(procedureName, inputs), ToObjects(inputs), isSaveChange, transaction, eventLevel, "Execute procedure");
    #endregion
}
