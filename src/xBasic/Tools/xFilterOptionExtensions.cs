/*
 * Turns a filter string into a SQL WHERE fragment, either with named @ parameters collected into
 * the caller's dictionary or with literal values written inline. It also reorders filter option
 * lists so that sorting and paging come last. FilterToQuery first screens the input with
 * LooksLikeStructuredFilter. ParseFilterExpression then produces a flat list of conditions, AND/OR
 * connectors and parentheses, read either from a JSON array or from text split by
 * ConnectorPattern. Each condition becomes SQL through MapOperator and then BuildCondition or
 * BuildTextCondition, and parameter keys come from the field name plus a running index.
 */
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.IdentityModel.Tokens;
using xBasic.Tools;

namespace xBasic.Tools
{
    public static class xFilterOptionExtensions
    {
        /// <summary>
        /// Options that are neither ordering nor paging keep their order, then only the first
        /// OrderBy/OrderByDesc and the first PagingOffsetRows option are appended. For example,
        /// [order1, a, page, b, order2] becomes [a, b, order1, page], and order2 is left out.
        /// </summary>
        public static List<xFilterOption> CustomSort(this List<xFilterOption> xFilterOptions)
        {
            var conditionals = new List<xFilterOption>();
            var OrderBy = new List<xFilterOption>();
            var paging = new List<xFilterOption>();

            foreach (var xFilterOption in xFilterOptions)
            {
                if (xFilterOption.FilterOperator == FilterOperator.OrderBy || xFilterOption.FilterOperator == FilterOperator.OrderByDesc)
                    OrderBy.Add(xFilterOption);
                else if (xFilterOption.FilterOperator == FilterOperator.PagingOffsetRows)
                    paging.Add(xFilterOption);
                else
                    conditionals.Add(xFilterOption);
            }

            if (OrderBy.Count > 0)
                conditionals.Add(OrderBy[0]);

            if (paging.Count > 0)
                conditionals.Add(paging[0]);

            return conditionals;
        }

        public static string FilterToQuery(this string filter, Dictionary<string, string> parameters, bool textOnly = false)
        {
            if (filter.IsNullOrEmpty())
                return "";

            // Trimmed so that a JSON array with leading whitespace is still recognised by its
            // first character "[".
            filter = filter.Trim();

            if (!LooksLikeStructuredFilter(filter))
                throw new FormatException("Unsupported filter format.");

            var fragments = ParseFilterExpression(filter);

            if (fragments.Count == 0)
                return "";

            var queryBuilder = new StringBuilder();
            // Indices start after the keys already present, so with two existing keys the first
            // condition uses suffix _2. Each condition advances the index by one, even an in-list
            // that adds several keys.
            var parameterOffset = parameters.Count;
            var nextParameterSuffix = 0;

            foreach (var fragment in fragments)
            {
                switch (fragment.ElementType)
                {
                    case FilterElementType.OpenParenthesis:
                        queryBuilder.Append("(");
                        break;
                    case FilterElementType.CloseParenthesis:
                        queryBuilder.Append(")");
                        break;
                    case FilterElementType.Connector:
                        queryBuilder.Append($" {fragment.Connector} ");
                        break;
                    case FilterElementType.Condition:
                        var clause = BuildCondition(fragment.Filter!, parameters, parameterOffset + nextParameterSuffix, textOnly);
                        queryBuilder.Append(clause);
                        nextParameterSuffix++;
                        break;
                }
            }

            return queryBuilder.ToString();
        }

        public static string FilterToTextQuery(this string filter)
        {
            // With textOnly set, no parameter is ever added, so this dictionary stays empty and is
            // discarded.
            return filter.FilterToQuery(new Dictionary<string, string>(), true);
        }

        private static string BuildCondition(StructuredFilter filter, Dictionary<string, string> parameters, int uniqueIndex, bool textOnly)
        {
            if (filter.Field.IsNullOrEmpty())
                throw new FormatException("Filter field name is required.");

            var safeField = filter.Field!.Trim();
            var filterOperator = MapOperator(filter.OperatorToken);
            var baseParameterKey = CreateParameterKey(safeField, uniqueIndex);

            if (textOnly)
            {
                return BuildTextCondition(filterOperator, $"[{safeField.Replace("]", "]]")}]", filter);
            }

            var columnName = safeField.Replace("]", "]]");

            switch (filterOperator)
            {
                case FilterOperator.Equal:
                    AddParameter(parameters, baseParameterKey, filter.GetSingleValue());
                    return $"[{columnName}] = @{baseParameterKey}";
                case FilterOperator.NotEqual:
                    AddParameter(parameters, baseParameterKey, filter.GetSingleValue());
                    return $"[{columnName}] <> @{baseParameterKey}";
                case FilterOperator.Greater:
                    AddParameter(parameters, baseParameterKey, filter.GetSingleValue());
                    return $"[{columnName}] > @{baseParameterKey}";
                case FilterOperator.GreaterEqual:
                    AddParameter(parameters, baseParameterKey, filter.GetSingleValue());
                    return $"[{columnName}] >= @{baseParameterKey}";
                case FilterOperator.Lower:
                    AddParameter(parameters, baseParameterKey, filter.GetSingleValue());
                    return $"[{columnName}] < @{baseParameterKey}";
                case FilterOperator.LowerEqual:
                    AddParameter(parameters, baseParameterKey, filter.GetSingleValue());
                    return $"[{columnName}] <= @{baseParameterKey}";
                case FilterOperator.IsNull:
                    return $"[{columnName}] IS NULL";
                case FilterOperator.IsNotNull:
                    return $"[{columnName}] IS NOT NULL";
                // The value stays a parameter and the wildcards are concatenated in SQL: Like
                // matches the value anywhere, StartLike at the start and EndLike at the end.
                case FilterOperator.Like:
                    AddParameter(parameters, baseParameterKey, filter.GetSingleValue());
                    return $"[{columnName}] LIKE '%' + @{baseParameterKey} + '%'";
                case FilterOperator.StartLike:
                    AddParameter(parameters, baseParameterKey, filter.GetSingleValue());
                    return $"[{columnName}] LIKE @{baseParameterKey} + '%'";
                case FilterOperator.EndLike:
                    AddParameter(parameters, baseParameterKey, filter.GetSingleValue());
                    return $"[{columnName}] LIKE '%' + @{baseParameterKey}";
                // Each value gets the base key plus its position. Values A and B for field Code at
                // index 2 give "[Code] IN (@Code_2_0,@Code_2_1)". An empty list throws instead of
                // emitting IN ().
                case FilterOperator.InList:
                    var values = filter.GetMultiValue();
                    if (values.Count == 0)
                        throw new FormatException("Operator 'in' requires at least one value.");
                    var inParameterKeys = new List<string>();
                    for (var i = 0; i < values.Count; i++)
                    {
                        var key = CreateParameterKey(baseParameterKey, i);
                        AddParameter(parameters, key, values[i]);
                        inParameterKeys.Add($"@{key}");
                    }
                    return $"[{columnName}] IN ({string.Join(',', inParameterKeys)})";
                // Both bounds follow the in-list key scheme, ending in _0 and _1 after the base
                // key.
                case FilterOperator.Between:
                    var (from, to) = filter.GetRangeValues();
                    var fromKey = CreateParameterKey(baseParameterKey, 0);
                    var toKey = CreateParameterKey(baseParameterKey, 1);
                    AddParameter(parameters, fromKey, from);
                    AddParameter(parameters, toKey, to);
                    return $"[{columnName}] BETWEEN @{fromKey} AND @{toKey}";
                default:
                    throw new NotSupportedException($"Unsupported operator '{filter.OperatorToken}'.");
            }
        }

        /// <summary>
        /// Uses the same operator table as BuildCondition, but writes values inline through
        /// FormatLiteralForText. The three LIKE forms instead place the quote-escaped value between
        /// the wildcards inside a single quoted literal.
        /// </summary>
        private static string BuildTextCondition(FilterOperator filterOperator, string safeField, StructuredFilter filter)
        {
            switch (filterOperator)
            {
                case FilterOperator.Equal:
                    return $"{safeField} = {FormatLiteralForText(filter.GetSingleValue())}";
                case FilterOperator.NotEqual:
                    return $"{safeField} <> {FormatLiteralForText(filter.GetSingleValue())}";
                case FilterOperator.Greater:
                    return $"{safeField} > {FormatLiteralForText(filter.GetSingleValue())}";
                case FilterOperator.GreaterEqual:
                    return $"{safeField} >= {FormatLiteralForText(filter.GetSingleValue())}";
                case FilterOperator.Lower:
                    return $"{safeField} < {FormatLiteralForText(filter.GetSingleValue())}";
                case FilterOperator.LowerEqual:
                    return $"{safeField} <= {FormatLiteralForText(filter.GetSingleValue())}";
                case FilterOperator.IsNull:
                    return $"{safeField} IS NULL";
                case FilterOperator.IsNotNull:
                    return $"{safeField} IS NOT NULL";
                case FilterOperator.Like:
                    return $"{safeField} LIKE '%{EscapeSingleQuotes(filter.GetSingleValue())}%'";
                case FilterOperator.StartLike:
                    return $"{safeField} LIKE '{EscapeSingleQuotes(filter.GetSingleValue())}%'";
                case FilterOperator.EndLike:
                    return $"{safeField} LIKE '%{EscapeSingleQuotes(filter.GetSingleValue())}'";
                case FilterOperator.InList:
                    var values = filter.GetMultiValue();
                    if (values.Count == 0)
                        throw new FormatException("Operator 'in' requires at least one value.");
                    var formattedValues = string.Join(", ", values.Select(FormatLiteralForText));
                    return $"{safeField} IN ({formattedValues})";
                case FilterOperator.Between:
                    var (from, to) = filter.GetRangeValues();
                    return $"{safeField} BETWEEN {FormatLiteralForText(from)} AND {FormatLiteralForText(to)}";
                default:
                    throw new NotSupportedException($"Unsupported operator '{filter.OperatorToken}'.");
            }
        }

        /// <summary>
        /// On a key clash, the current dictionary size is appended; for example Name_0 with three
        /// entries present becomes Name_0_3. A value wrapped in matching quotes is stored without
        /// them, so 'abc' is stored as abc, while 'abc is kept whole.
        /// </summary>
        private static void AddParameter(Dictionary<string, string> parameters, string key, string value)
        {
            if (parameters.ContainsKey(key))
                key = $"{key}_{parameters.Count}";

            parameters.Add(key, IsQuoted(value) ? value[1..^1] : value);
        }

        /// <summary>
        /// The checks run in order. An empty value gives ''. An already quoted value is unwrapped
        /// and re-quoted with its inner quotes doubled ('O'Neil' becomes 'O''Neil'). Numbers parsed
        /// with the invariant culture stay bare (42, -1.5). Date-parsable text is quoted.
        /// true/false stay bare. Anything else is quoted.
        /// </summary>
        private static string FormatLiteralForText(string value)
        {
            if (value.IsNullOrEmpty())
                return "''";

            if (IsQuoted(value))
                return $"'{EscapeSingleQuotes(value[1..^1])}'";

            if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out _))
                return value;

            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                return $"'{EscapeSingleQuotes(value)}'";

            if (bool.TryParse(value, out _))
                return value;

            return $"'{EscapeSingleQuotes(value)}'";
        }

        /// <summary>
        /// Needs at least two characters and the same quote mark at both ends, so a mixed pair like
        /// 'x" does not count, while '' counts and has an empty inside.
        /// </summary>
        private static bool IsQuoted(string value)
        {
            return value.Length > 1 && (value[0] == '\'' || value[0] == '"') && value[^1] == value[0];
        }

        private static string EscapeSingleQuotes(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Brackets are dropped and dots, then any other non-word characters, become underscores
        /// before the suffix is added. Order.Total with 3 gives Order_Total_3, and First Name with
        /// 0 gives First_Name_0. The same method is applied to a base key to add a second suffix.
        /// </summary>
        private static string CreateParameterKey(string fieldName, int suffix)
        {
            var safePart = fieldName.Replace("[", "").Replace("]", "").Replace(".", "_");
            safePart = Regex.Replace(safePart, @"[^\w]", "_");
            return $"{safePart}_{suffix}";
        }

        /// <summary>
        /// Tokens are trimmed and compared case-insensitively, which covers the words
        /// NormalizeSimpleOperator produces from symbols. A missing token falls back to Like, and
        /// an unknown token throws NotSupportedException.
        /// </summary>
        private static FilterOperator MapOperator(string operatorToken)
        {
            if (operatorToken.IsNullOrEmpty())
                return FilterOperator.Like;

            switch (operatorToken.Trim().ToLower())
            {
                case "eq":
                    return FilterOperator.Equal;
                case "ne":
                case "neq":
                    return FilterOperator.NotEqual;
                case "lt":
                    return FilterOperator.Lower;
                case "lte":
                    return FilterOperator.LowerEqual;
                case "gt":
                    return FilterOperator.Greater;
                case "gte":
                    return FilterOperator.GreaterEqual;
                case "in":
                    return FilterOperator.InList;
                case "between":
                    return FilterOperator.Between;
                case "startswith":
                    return FilterOperator.StartLike;
                case "endswith":
                    return FilterOperator.EndLike;
                case "like":
                    return FilterOperator.Like;
                case "null":
                case "isnull":
                    return FilterOperator.IsNull;
                case "notnull":
                case "isnotnull":
                    return FilterOperator.IsNotNull;
                default:
                    throw new NotSupportedException($"Filter operator '{operatorToken}' is not supported.");
            }
        }

        // AND/OR only where a condition (or a group) follows, "(" only where a condition may start, ")" unless it closes a "(" of the value.
        private const string ConnectorPattern = @"(?i)(\b(?:AND|OR)\b(?=[\s(]*[^\s|:()<>=,]+\s*(?:[|:=<>]|like\b))|(?<=(?:^|\(|\b(?:AND|OR))\s*)\(|(?<!(?<!(?:^|\(|\b(?:AND|OR))\s*)\([^()]*)\))";

        /// <summary>
        /// A leading "[" means JSON, where every filter is joined to the next by AND with no
        /// grouping. Otherwise the text is split with ConnectorPattern, whose single capturing
        /// group makes Regex.Split return each matched AND, OR, "(" and ")" as a separate part. For
        /// example, "a=1 AND b:gt:2" splits into "a=1 ", "AND" and " b:gt:2".
        /// </summary>
        private static List<FilterElement> ParseFilterExpression(string rawFilter)
        {
            rawFilter = rawFilter.Trim();
            var jsonFilters = TryParseJsonFilters(rawFilter);
            if (jsonFilters != null)
            {
                // Every condition except the last carries "AND", which InterleaveConnectors turns
                // into separate connector elements.
                return jsonFilters.Select((f, index) => new FilterElement
                {
                    ElementType = FilterElementType.Condition,
                    Filter = f,
                    Connector = index == jsonFilters.Count - 1 ? null : "AND"
                })
                .InterleaveConnectors()
                .ToList();
            }

            var filterElements = new List<FilterElement>();
            var parts = Regex.Split(rawFilter, ConnectorPattern);
            // Counts open groups. A ")" with none open throws at once, and any group still open
            // throws after the loop.
            var pendingOpenParens = 0;

            foreach (var part in parts)
            {
                var token = part.Trim();
                if (token.IsNullOrEmpty())
                    continue;

                if (token.Equals("AND", StringComparison.OrdinalIgnoreCase) ||
                    token.Equals("OR", StringComparison.OrdinalIgnoreCase))
                {
                    filterElements.Add(new FilterElement
                    {
                        ElementType = FilterElementType.Connector,
                        Connector = token.ToUpper()
                    });
                    continue;
                }

                if (token == "(")
                {
                    pendingOpenParens++;
                    filterElements.Add(new FilterElement { ElementType = FilterElementType.OpenParenthesis });
                    continue;
                }

                if (token == ")")
                {
                    pendingOpenParens--;

                    if (pendingOpenParens < 0)
                        throw new FormatException("Unbalanced parentheses in filter expression.");

                    filterElements.Add(new FilterElement { ElementType = FilterElementType.CloseParenthesis });
                    continue;
                }

                // Commas inside a part separate conditions joined by AND, so "a=1,b=2" means a=1
                // AND b=2. Text in-list values therefore go in ";" or in extra "|"/":" segments,
                // which GetMultiValue reads.
                var fragments = token.Split(',', StringSplitOptions.RemoveEmptyEntries);

                foreach (var fragment in fragments)
                {
                    filterElements.Add(new FilterElement
                    {
                        ElementType = FilterElementType.Condition,
                        Filter = ParseFilterFragment(fragment.Trim())
                    });

                    filterElements.Add(new FilterElement
                    {
                        ElementType = FilterElementType.Connector,
                        Connector = "AND"
                    });
                }

                // Drops the AND added after this part's last fragment, so an OR or ")" that
                // follows is not preceded by a second connector.
                if (filterElements.Count > 0 && filterElements[^1].ElementType == FilterElementType.Connector)
                    filterElements.RemoveAt(filterElements.Count - 1);
            }

            if (pendingOpenParens != 0)
                throw new FormatException("Unbalanced parentheses in filter expression.");

            return filterElements;
        }

        /// <summary>
        /// A leading "[" or any ":" or "|" passes at once. Otherwise every comma fragment of every
        /// non-connector part must look like field, comparison operator, value: "name like bob"
        /// passes, while "hello world" fails and FilterToQuery throws.
        /// </summary>
        private static bool LooksLikeStructuredFilter(string rawFilter)
        {
            if (rawFilter.StartsWith("["))
                return true;

            if (rawFilter.Contains(":") || rawFilter.Contains("|"))
                return true;

            var parts = Regex.Split(rawFilter, ConnectorPattern);

            foreach (var part in parts)
            {
                var token = part.Trim();
                if (token.IsNullOrEmpty())
                    continue;

                if (token.Equals("AND", StringComparison.OrdinalIgnoreCase) ||
                    token.Equals("OR", StringComparison.OrdinalIgnoreCase))
                    continue;

                var fragments = token.Split(',', StringSplitOptions.RemoveEmptyEntries);

                foreach (var fragment in fragments)
                {
                    var expression = fragment.Trim();
                    var isSimple = Regex.IsMatch(expression, @"^(?i)[^\s]+\s*(=|<>|>=|<=|>|<|like)\s*.+$");
                    if (!isSimple)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The operator form is tried first. Otherwise the fragment is split on "|", falling back
        /// to ":" only when there is no "|". Two segments mean field and value with like assumed
        /// ("Name:bob"). Three or more mean field, operator and values ("Status|in|A|B" gives A and
        /// B). One segment throws.
        /// </summary>
        private static StructuredFilter ParseFilterFragment(string filterVal)
        {
            if (TryParseSimpleExpression(filterVal, out var simpleFilter))
                return simpleFilter!;

            var attrVal = filterVal.Split('|');

            if (attrVal.Length == 1)
                attrVal = filterVal.Split(':');

            if (attrVal.Length == 2)
            {
                return new StructuredFilter
                {
                    Field = attrVal[0],
                    OperatorToken = "like",
                    RawValues = new List<string> { attrVal[1] }
                };
            }

            if (attrVal.Length >= 3)
            {
                return new StructuredFilter
                {
                    Field = attrVal[0],
                    OperatorToken = attrVal[1],
                    RawValues = attrVal.Skip(2).ToList()
                };
            }

            throw new FormatException("Unsupported filter format.");
        }

        private static string NormalizeFreeformFilter(string rawFilter)
        {
            var tokens = rawFilter.Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim())
                .Where(s => !s.IsNullOrEmpty())
                .ToList();

            if (tokens.Count <= 1)
                return rawFilter.Trim();

            return "(" + string.Join(") AND (", tokens) + ")";
        }

        /// <summary>
        /// Returns null for non-array text so that text parsing takes over. Property names bind
        /// case-insensitively, for example [{"field":"Age","operatorToken":"gte","value":18}]. "[]"
        /// yields an empty list, which FilterToQuery turns into "". Malformed JSON is rethrown as
        /// FormatException wrapping the JsonException.
        /// </summary>
        private static List<StructuredFilter>? TryParseJsonFilters(string rawFilter)
        {
            if (!rawFilter.StartsWith("["))
                return null;

            try
            {
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                };

                return JsonSerializer.Deserialize<List<StructuredFilter>>(rawFilter, options)
                       ?? new List<StructuredFilter>();
            }
            catch (JsonException ex)
            {
                throw new FormatException("Unable to parse filter payload as JSON.", ex);
            }
        }

        /// <summary>
        /// The field may not contain whitespace, &lt;, &gt;, =, | or :, which keeps "Status|eq|A"
        /// and "a:gt:1" out of this path. Because the field cannot absorb "&lt;" or "&gt;",
        /// "a&gt;=5" stops the field at "a" and matches "&gt;=" even though "=" is listed first.
        /// The value runs to the end and may contain spaces.
        /// </summary>
        private static bool TryParseSimpleExpression(string expression, out StructuredFilter? filter)
        {
            filter = null;

            if (expression.IsNullOrEmpty())
                return false;

            var match = Regex.Match(
                expression.Trim(),
                @"^(?<field>[^\s<>=|:]+)\s*(?<op>=|<>|>=|<=|>|<|like)\s*(?<value>.+)$",
                RegexOptions.IgnoreCase
            );

            if (!match.Success)
                return false;

            var field = match.Groups["field"].Value.Trim();
            // Symbols become the word tokens MapOperator accepts, for example "<>" becomes neq.
            var op = NormalizeSimpleOperator(match.Groups["op"].Value.Trim());
            var value = match.Groups["value"].Value.Trim();

            if (field.IsNullOrEmpty())
                throw new FormatException("Filter field name is required.");

            if (value.IsNullOrEmpty())
                throw new FormatException("Filter value is required for simple expressions.");

            filter = new StructuredFilter
            {
                Field = field,
                OperatorToken = op,
                RawValues = new List<string> { value }
            };

            return true;
        }

        private static string NormalizeSimpleOperator(string op)
        {
            switch (op.ToLower())
            {
                case "=":
                    return "eq";
                case "<>":
                    return "neq";
                case ">":
                    return "gt";
                case ">=":
                    return "gte";
                case "<":
                    return "lt";
                case "<=":
                    return "lte";
                case "like":
                    return "like";
                default:
                    throw new NotSupportedException($"Operator '{op}' is not supported in simple expressions.");
            }
        }

        /// <summary>
        /// Each element is followed by a connector element whenever it carries a Connector value,
        /// and any trailing connector is removed. Three JSON filters become condition, AND,
        /// condition, AND, condition.
        /// </summary>
        private static IEnumerable<FilterElement> InterleaveConnectors(this IEnumerable<FilterElement> elements)
        {
            var connected = new List<FilterElement>();

            foreach (var element in elements)
            {
                connected.Add(element);

                if (element.Connector != null)
                {
                    connected.Add(new FilterElement
                    {
                        ElementType = FilterElementType.Connector,
                        Connector = element.Connector
                    });
                }
            }

            if (connected.Count > 0 && connected[^1].ElementType == FilterElementType.Connector)
                connected.RemoveAt(connected.Count - 1);

            return connected;
        }

        /// <summary>
        /// Condition items use Filter, Connector items use Connector ("AND" or "OR"), and
        /// parenthesis items use neither. Conditions built from JSON also hold a Connector, which
        /// only InterleaveConnectors reads.
        /// </summary>
        private class FilterElement
        {
            public FilterElementType ElementType { get; set; }

            public StructuredFilter? Filter { get; set; }

            public string? Connector { get; set; }
        }

        private enum FilterElementType
        {
            Condition,
            Connector,
            OpenParenthesis,
            CloseParenthesis
        }

        /// <summary>
        /// Matches the shape of one JSON filter object, with RawValues filled by the text parsers.
        /// Each getter checks its sources in its own order.
        /// </summary>
        private class StructuredFilter
        {
            public string? Field { get; set; }

            public string? OperatorToken { get; set; }

            public JsonElement? Value { get; set; }

            public JsonElement? From { get; set; }

            public JsonElement? To { get; set; }

            public List<JsonElement>? Values { get; set; }

            public List<string>? RawValues { get; set; }

            /// <summary>
            /// Value takes precedence over RawValues, and only the first raw value is used, so
            /// "a|eq|1|2" compares with 1.
            /// </summary>
            public string GetSingleValue()
            {
                if (Value.HasValue)
                    return JsonElementToString(Value.Value);

                if (RawValues != null && RawValues.Count > 0)
                    return RawValues[0];

                throw new FormatException("Filter value is required.");
            }

            /// <summary>
            /// Values takes precedence. A single raw value containing ";" is split with empty
            /// entries dropped ("A;B;;C" gives A, B, C). Several raw values are used as they are.
            /// No values give an empty list, which callers reject.
            /// </summary>
            public List<string> GetMultiValue()
            {
                if (Values != null && Values.Count > 0)
                    return Values.Select(JsonElementToString).ToList();

                if (RawValues != null && RawValues.Count > 0)
                {
                    if (RawValues.Count == 1 && RawValues[0].Contains(';'))
                        return RawValues[0].Split(';', StringSplitOptions.RemoveEmptyEntries).ToList();

                    return RawValues;
                }

                return new List<string>();
            }

            /// <summary>
            /// Sources are checked in order: the first two Values, then the first two RawValues,
            /// then From and To. Extra values are ignored, so "Age|between|18|65" yields 18 and 65.
            /// </summary>
            public (string from, string to) GetRangeValues()
            {
                if (Values != null && Values.Count >= 2)
                    return (JsonElementToString(Values[0]), JsonElementToString(Values[1]));

                if (RawValues != null && RawValues.Count >= 2)
                    return (RawValues[0], RawValues[1]);

                if (From.HasValue && To.HasValue)
                    return (JsonElementToString(From.Value), JsonElementToString(To.Value));

                throw new FormatException("Between operator requires two values.");
            }

            /// <summary>
            /// Strings lose their JSON quotes and numbers keep their exact text (1.50 stays 1.50).
            /// Booleans become True or False through bool.ToString. Null becomes "". Objects and
            /// arrays keep their raw JSON.
            /// </summary>
            private static string JsonElementToString(JsonElement element)
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.String:
                        return element.GetString() ?? "";
                    case JsonValueKind.Number:
                        return element.GetRawText();
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                        return element.GetBoolean().ToString();
                    case JsonValueKind.Null:
                    case JsonValueKind.Undefined:
                        return "";
                    default:
                        return element.GetRawText();
                }
            }
        }
    }
}
