/*
 * Enumerates filter operators, covering comparisons, null checks, pattern matches, ordering,
 * paging and list membership.
 */
namespace xBasic.Tools
{
    /// <summary>
    /// عملگر های فیلتر
    /// </summary>
    public enum FilterOperator
    {
        Equal,
        NotEqual,
        Greater,
        GreaterEqual,
        Lower,
        LowerEqual,
        IsNull,
        IsNotNull,
        Like,
        Between,
        OrderBy,
        OrderByDesc,
        /// <summary>
        /// Top is fixed at 13, so 12 is skipped and Count through InList take 14 to 20.
        /// </summary>
        Top = 13,
        Count,
        Contains,
        PagingOffsetRows,
        Distinct,
        StartLike,
        EndLike,
        InList
    }
}
