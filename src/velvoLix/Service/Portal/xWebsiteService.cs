using velvoLix.Basic;
using velvoLix.Model.Portal;

namespace velvoLix.Service.Portal
{
    public class xWebsiteService : xModelManager<xWebsite>
    {
        public xWebsiteService(xContext _context) : base(_context)
        {
        }
    }
}
