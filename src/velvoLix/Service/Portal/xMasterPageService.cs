using velvoLix.Basic;
using velvoLix.Model.Portal;

namespace velvoLix.Service.Portal
{
    public class xMasterPageService : xModelManager<xMasterPage>
    {
        public xMasterPageService(xContext _context) : base(_context)
        {
        }
    }
}
