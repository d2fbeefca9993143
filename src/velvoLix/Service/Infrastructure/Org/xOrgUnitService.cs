/*
 * Data service for xOrgUnit entities, built on xModelManager with xContext.
 */
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Org;

namespace velvoLix.Service.Infrastructure.Org
{
    public class xOrgUnitService : xModelManager<xOrgUnit>
    {
        public xOrgUnitService(xContext _context) : base(_context)
        {
        }
    }
}
