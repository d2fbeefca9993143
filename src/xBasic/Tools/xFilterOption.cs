/*
 * Describes one filter condition: which property, the value to compare, an optional second value,
 * and an operator that starts as Equal.
 */
namespace xBasic.Tools
{
    #region Conditions


    public class xFilterOption
    {
        public string PropertyName { get; set; }
        public object PropertyValue { get; set; }
        public object PropertyOtherValue { get; set; }
        public FilterOperator FilterOperator { get; set; }
        public xFilterOption()
        {
            FilterOperator = FilterOperator.Equal;
        }

    }
    #endregion


}
