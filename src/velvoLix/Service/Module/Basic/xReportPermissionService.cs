using velvoLix.Basic;
using velvoLix.Model.Module.Data;

namespace velvoLix.Service.Module.Basic
{
    public class xReportPermissionService : xModelManager<xReportPermission>
    {
        public xReportPermissionService(xContext _context) : base(_context)
        {
        }
    }
}
