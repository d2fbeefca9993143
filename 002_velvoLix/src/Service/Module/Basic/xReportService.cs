using velvoLix.Basic;
using velvoLix.Model.Module.Data;

namespace velvoLix.Service.Module.Basic
{
    public class xReportService : xModelManager<xReport>
    {
        public xReportService(xContext _context) : base(_context)
        {
        }
    }
}
