/*
 * Data service for xPage, built on xModelManager with the shared xContext.
 */
using velvoLix.Basic;
using velvoLix.Model.Module.Basic;

namespace velvoLix.Service.Module.Basic
{
    public class xPageService : xModelManager<xPage>
    {
        public xPageService(xContext _context) : base(_context)
        {
        }
    }
}
