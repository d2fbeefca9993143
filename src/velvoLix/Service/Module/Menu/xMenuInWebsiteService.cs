/*
 * Data-access service for xMenuInWebsite records, taking all behaviour from xModelManager with no
 * overrides.
 */
using xBasic;
using velvoLix.Basic;
using velvoLix.Model.Module.Menu;

namespace velvoLix.Service.Module.Menu
{
    public class xMenuInWebsiteService : xModelManager<xMenuInWebsite>
    {
        public xMenuInWebsiteService(xContext _context) : base(_context)
        {
        }

    }
}
