/*
 * Data service for xOrgCategory entities, built on xModelManager with the shared xContext.
 */
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Org;

namespace velvoLix.Service.Infrastructure.Org
{
    public class xOrgCategoryService : xModelManager<xOrgCategory>
    {
        public xOrgCategoryService(xContext _context) : base(_context)
        {
        }
    }
}
