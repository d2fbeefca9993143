using velvoLix.Basic;
using velvoLix.Model.Module.Data;

namespace velvoLix.Service.Module.Basic
{
    public class xReportColumnService : xModelManager<xReportColumn>
    {
        public xReportColumnService(xContext _context) : base(_context)
        {
        }
    }
}
