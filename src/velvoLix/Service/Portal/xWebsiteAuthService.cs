using velvoLix.Basic;
using velvoLix.Model.Portal;

namespace velvoLix.Service.Portal
{
    public class xWebsiteAuthService : xModelManager<xWebsiteAuth>
    {
        public xWebsiteAuthService(xContext _context) : base(_context)
        {
        }
    }
}
