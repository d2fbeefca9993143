
/*
 * Enumerates six report retrieval kinds, from Export (0) to DropDown (5).
 */
namespace xLogic.ServiceTools.Module.Report
{
    public enum GetReportType : int
    {
        Export,
        PageView,
        Parser,
        API,
        System,
        DropDown
    }
}
