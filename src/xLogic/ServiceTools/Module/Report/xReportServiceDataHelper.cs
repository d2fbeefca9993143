using System.Data;
using velvoLix.Model.Module.Data;
using velvoLix.Model.Module.Form;

namespace xLogic.ServiceTools.Module.Report
{
    /// <summary>
    /// What xReportTool gathers for one report: its definition, the user's actions and conditions,
    /// the query it ran and the rows it read.
    /// </summary>
    public class xReportServiceDataHelper
    {
        public xReport report;
        public List<xReportAction> actions = new();
        public List<xReportColumn> columns = new();
        public List<string> conditionalColumns = new();
        public Dictionary<string, string> actionParameters = new();
        public xReportAction? insertAction;
        public List<xReportAction> PrintFormatLists = new();
        public string Conditions = "";
        public string SqlQuery = "";
        public DataTable dataTable;
        public List<xField> fields = new();
        public string insertLink = "";
        public Stream stream;
    }
}
