// Stand-in for SQL Server where only SQLite can run: an EF Core command interceptor that the
// xContext options get only when the SQLite setting is chosen. It rewrites the T-SQL forms that
// the project's own raw SQL sends (velvoLix.Database.MSSqlEngine, xFilterOptionExtensions,
// xFieldTool, xReportTool) so that they run on SQLite, writes a value that is a whole GUID
// upper-case as EF's SQLite provider stores it, and reads the columns back with the types SQL
// Server gives them. EF's own commands (LINQ, SaveChanges, schema) pass untouched. What only SQL
// Server can run (a stored procedure or scalar function a user writes) is not imitated.
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace Stubs;

public class SqlServerOnSqlite : DbCommandInterceptor
{
    private static readonly Regex guidCast = new(@"CAST\([^()]+ AS TEXT\)\s*=\s*(@\w+)|(@\w+)\s*=\s*CAST\([^()]+ AS TEXT\)");
    private static readonly Regex guidText = new(@"\b[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12}\b");

    /// <summary>Commands built by hand through the context's command pipeline, not by EF.</summary>
    private static bool IsProjectSql(CommandEventData eventData) => eventData.CommandSource == CommandSource.Unknown;

    public override InterceptionResult<DbDataReader> ReaderExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<DbDataReader> result)
    {
        Rewrite(command, eventData);
        return result;
    }

    public override ValueTask<InterceptionResult<DbDataReader>> ReaderExecutingAsync(DbCommand command, CommandEventData eventData, InterceptionResult<DbDataReader> result, CancellationToken cancellationToken = default)
    {
        Rewrite(command, eventData);
        return ValueTask.FromResult(result);
    }

    public override InterceptionResult<int> NonQueryExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<int> result)
    {
        Rewrite(command, eventData);
        return result;
    }

    public override ValueTask<InterceptionResult<int>> NonQueryExecutingAsync(DbCommand command, CommandEventData eventData, InterceptionResult<int> result, CancellationToken cancellationToken = default)
    {
        Rewrite(command, eventData);
        return ValueTask.FromResult(result);
    }

    public override InterceptionResult<object> ScalarExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<object> result)
    {
        Rewrite(command, eventData);
        return result;
    }

    public override ValueTask<InterceptionResult<object>> ScalarExecutingAsync(DbCommand command, CommandEventData eventData, InterceptionResult<object> result, CancellationToken cancellationToken = default)
    {
        Rewrite(command, eventData);
        return ValueTask.FromResult(result);
    }

    public override DbDataReader ReaderExecuted(DbCommand command, CommandExecutedEventData eventData, DbDataReader result) =>
        IsProjectSql(eventData) ? new TypedReader(result) : result;

    public override ValueTask<DbDataReader> ReaderExecutedAsync(DbCommand command, CommandExecutedEventData eventData, DbDataReader result, CancellationToken cancellationToken = default) =>
        ValueTask.FromResult(ReaderExecuted(command, eventData, result));

    private static void Rewrite(DbCommand command, CommandEventData eventData)
    {
        if (!IsProjectSql(eventData))
        {
            // EF reads Guid.ToString() as CAST(column AS TEXT), the upper-case text it stores; SQL
            // Server matches .NET's lower-case text there whatever its case.
            foreach (Match match in guidCast.Matches(command.CommandText))
                foreach (DbParameter parameter in command.Parameters)
                    if (parameter.ParameterName == match.Groups[1].Value + match.Groups[2].Value && parameter.Value is string text)
                        parameter.Value = WholeGuidUpper(text);
            return;
        }

        foreach (DbParameter parameter in command.Parameters)
        {
            if (parameter.Value is Guid guid)
            {
                parameter.DbType = DbType.String;
                parameter.Value = guid.ToString().ToUpperInvariant();
            }
            else if (parameter.Value is string text)
                parameter.Value = WholeGuidUpper(text);
        }

        // EXEC sp_rename @object, @newName, 'COLUMN' with @object = [dbo].[table].[column]
        var rename = Regex.Match(command.CommandText, @"^\s*EXEC\s+sp_rename\s+@(\w+)\s*,\s*@(\w+)\s*,\s*'COLUMN'\s*$", RegexOptions.IgnoreCase);
        if (rename.Success)
        {
            var names = Regex.Matches((string)ParameterValue(command, rename.Groups[1].Value), @"\[((?:[^\]]|\]\])*)\]").Select(a => a.Value).ToList();
            var newName = "[" + ((string)ParameterValue(command, rename.Groups[2].Value)).Replace("]", "]]") + "]";
            command.CommandText = $"ALTER TABLE {names[^2]} RENAME COLUMN {names[^1]} TO {newName}";
            return;
        }

        command.CommandText = ToSqlite(command.CommandText);
    }

    // Only a value that is a whole GUID (an id to look up) is written as stored; other text stays as posted.
    private static string WholeGuidUpper(string text) => Guid.TryParseExact(text, "D", out _) ? text.ToUpperInvariant() : text;

    private static object ParameterValue(DbCommand command, string name) =>
        command.Parameters.Cast<DbParameter>().First(a => a.ParameterName.TrimStart('@') == name).Value!;

    public static string ToSqlite(string sql)
    {
        sql = Regex.Replace(sql, @"(\[dbo\]|\bdbo)\.", "", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\(\s*max\s*\)", "", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"^\s*CREATE\s+OR\s+ALTER\s+VIEW\s+(\S+)", "DROP VIEW IF EXISTS $1; CREATE VIEW $1", RegexOptions.IgnoreCase);

        // SQLite cannot change a column's type: a new column takes the values and the old name.
        var alter = Regex.Match(sql, @"^\s*ALTER\s+TABLE\s+(\S+)\s+ALTER\s+COLUMN\s+\[((?:[^\]]|\]\])+)\]\s+(.+?)\s+NULL\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (alter.Success)
        {
            string table = alter.Groups[1].Value, column = $"[{alter.Groups[2].Value}]", copy = $"[{alter.Groups[2].Value}__new]";
            sql = $"ALTER TABLE {table} ADD COLUMN {copy} {alter.Groups[3].Value}; UPDATE {table} SET {copy} = {column}; ALTER TABLE {table} DROP COLUMN {column}; ALTER TABLE {table} RENAME COLUMN {copy} TO {column}";
        }

        sql = Regex.Replace(sql, @"\bOFFSET\s+(\S+?)\s+ROWS\s+FETCH\s+NEXT\s+(\S+?)\s+ROWS\s+ONLY", "LIMIT $2 OFFSET $1", RegexOptions.IgnoreCase);

        var top = Regex.Match(sql, @"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*(?:\(\s*(\S+?)\s*\)|(\S+))\s+", RegexOptions.IgnoreCase);
        if (top.Success)
            sql = top.Groups[1].Value + sql[top.Length..].TrimEnd().TrimEnd(';') + " LIMIT " + (top.Groups[2].Success ? top.Groups[2].Value : top.Groups[3].Value);

        sql = ConcatenationToPipes(sql);
        return guidText.Replace(sql, a => a.Value.ToUpperInvariant());
    }

    /// <summary>
    /// T-SQL joins text with +; a + beside a string literal becomes SQLite's ||.
    /// </summary>
    private static string ConcatenationToPipes(string sql)
    {
        var text = new StringBuilder();
        for (var i = 0; i < sql.Length; i++)
        {
            if (sql[i] == '\'')
            {
                var end = i + 1;
                while (end < sql.Length && sql[end] != '\'')
                    end++;
                text.Append(sql, i, Math.Min(end, sql.Length - 1) - i + 1);
                i = end;
                continue;
            }
            if (sql[i] == '+')
            {
                var next = sql[(i + 1)..].TrimStart();
                if (text.ToString().TrimEnd().EndsWith('\'') || next.StartsWith('\'') || next.StartsWith("N'", StringComparison.OrdinalIgnoreCase))
                {
                    text.Append("||");
                    continue;
                }
            }
            text.Append(sql[i]);
        }
        return text.ToString();
    }

    /// <summary>
    /// Gives each column declared with a SQL Server type the .NET type SQL Server reads it as.
    /// </summary>
    private class TypedReader(DbDataReader reader) : DbDataReader
    {
        private Type? TypeOf(int ordinal)
        {
            var declared = reader.GetDataTypeName(ordinal).ToLowerInvariant();
            if (declared.StartsWith("uniqueidentifier")) return typeof(Guid);
            if (declared == "bit") return typeof(bool);
            if (declared.StartsWith("datetime") || declared == "date") return typeof(DateTime);
            if (declared == "time") return typeof(TimeSpan);
            if (declared.StartsWith("decimal") || declared.StartsWith("numeric") || declared == "money") return typeof(decimal);
            if (declared == "int") return typeof(int);
            if (declared == "bigint") return typeof(long);
            return null;
        }

        public override object GetValue(int ordinal)
        {
            var value = reader.GetValue(ordinal);
            var type = TypeOf(ordinal);
            if (value is DBNull || type == null)
                return value;
            if (type == typeof(Guid)) return value is byte[] bytes ? new Guid(bytes) : Guid.Parse(value.ToString()!);
            if (type == typeof(bool)) return System.Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            if (type == typeof(DateTime)) return DateTime.Parse(value.ToString()!, CultureInfo.InvariantCulture);
            if (type == typeof(TimeSpan)) return TimeSpan.Parse(value.ToString()!, CultureInfo.InvariantCulture);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public override int GetValues(object[] values)
        {
            var count = Math.Min(values.Length, FieldCount);
            for (var i = 0; i < count; i++)
                values[i] = GetValue(i);
            return count;
        }

        public override Type GetFieldType(int ordinal) => TypeOf(ordinal) ?? reader.GetFieldType(ordinal);

        public override DataTable? GetSchemaTable()
        {
            var schema = reader.GetSchemaTable();
            if (schema != null)
                for (var i = 0; i < schema.Rows.Count && i < FieldCount; i++)
                    if (TypeOf(i) is Type type)
                        schema.Rows[i][SchemaTableColumn.DataType] = type;
            return schema;
        }

        public override bool GetBoolean(int ordinal) => TypeOf(ordinal) == typeof(bool) ? (bool)GetValue(ordinal) : reader.GetBoolean(ordinal);
        public override DateTime GetDateTime(int ordinal) => TypeOf(ordinal) == typeof(DateTime) ? (DateTime)GetValue(ordinal) : reader.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => TypeOf(ordinal) == typeof(decimal) ? (decimal)GetValue(ordinal) : reader.GetDecimal(ordinal);
        public override Guid GetGuid(int ordinal) => TypeOf(ordinal) == typeof(Guid) ? (Guid)GetValue(ordinal) : reader.GetGuid(ordinal);
        public override int GetInt32(int ordinal) => reader.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => reader.GetInt64(ordinal);
        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override int Depth => reader.Depth;
        public override int FieldCount => reader.FieldCount;
        public override bool HasRows => reader.HasRows;
        public override bool IsClosed => reader.IsClosed;
        public override int RecordsAffected => reader.RecordsAffected;
        public override byte GetByte(int ordinal) => reader.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[]? buffer, int bufferOffset, int length) => reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => reader.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[]? buffer, int bufferOffset, int length) => reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => reader.GetDataTypeName(ordinal);
        public override double GetDouble(int ordinal) => reader.GetDouble(ordinal);
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override float GetFloat(int ordinal) => reader.GetFloat(ordinal);
        public override short GetInt16(int ordinal) => reader.GetInt16(ordinal);
        public override string GetName(int ordinal) => reader.GetName(ordinal);
        public override int GetOrdinal(string name) => reader.GetOrdinal(name);
        public override string GetString(int ordinal) => reader.GetString(ordinal);
        public override bool IsDBNull(int ordinal) => reader.IsDBNull(ordinal);
        public override bool NextResult() => reader.NextResult();
        public override bool Read() => reader.Read();
        public override void Close() => reader.Close();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                reader.Dispose();
            base.Dispose(disposing);
        }
    }
}
