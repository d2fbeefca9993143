using velvoLix.Basic;
using velvoLix.Model.Module.Data;

namespace velvoLix.Service.Module.Basic
{
    public class xReportActionService : xModelManager<xReportAction>
    {
        public xReportActionService(xContext _context) : base(_context)
        {
        }
    }
}
