/*
 * Data service for xCover, built on xModelManager with the shared xContext.
 */
using velvoLix.Basic;
using velvoLix.Model.Cartable;

namespace velvoLix.Service.Cartable
{
    public class xCoverService : xModelManager<xCover>
    {
        public xCoverService(xContext _context) : base(_context)
        {
        }
    }
}
