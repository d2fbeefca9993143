/*
 * Data service for xOrgPost entities, built on xModelManager with xContext.
 */
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Org;

namespace velvoLix.Service.Infrastructure.Org
{
    public class xOrgPostService : xModelManager<xOrgPost>
    {
        public xOrgPostService(xContext _context) : base(_context)
        {
        }
    }
}
