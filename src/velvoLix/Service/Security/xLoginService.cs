using velvoLix.Basic;
using velvoLix.Model.Security;

namespace velvoLix.Service.Security
{
    public class xLoginService : xModelManager<xLogin>
    {
        public xLoginService(xContext _context) : base(_context)
        {
        }
    }
}
