/*
 * Manages xIndicatorDetail records with no extra rules; all behaviour comes from xModelManager on
 * the given context.
 */
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Common;
using Microsoft.EntityFrameworkCore.Storage;

namespace velvoLix.Service.Infrastructure.Indicator
{
    public class xIndicatorDetailService : xModelManager<xIndicatorDetail>
    {
        public xIndicatorDetailService(xContext _context) : base(_context)
        {
        }

    }
}
