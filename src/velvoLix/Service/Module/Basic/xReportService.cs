using velvoLix.Basic;
using velvoLix.Model.Module.Data;

namespace velvoLix.Service.Module.Basic
{
    public class xReportService : xModelManager<xReport>
    {
        public xReportService(xContext _context) : base(_context)
        {
        }

        /// <summary>
        /// The source (SqlScript) of the report with this Id, or "" when there is none.
        /// </summary>
        public string Get_ViewName_By_Id(string reportId)
        {
            if (!Guid.TryParse(reportId, out var id))
                return "";
            return FirstOrDefault(a => a.Id == id)?.SqlScript ?? "";
        }
    }
}
