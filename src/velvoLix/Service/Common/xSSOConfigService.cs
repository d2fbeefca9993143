/*
 * Exposes the inherited xModelManager operations for xSSOConfig rows on the given xContext, adding
 * no overrides of its own.
 */
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Common;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore;
using Hangfire.Storage;

namespace velvoLix.Service.Common
{
    public class xSSOConfigService : xModelManager<xSSOConfig> 
    {

        public xSSOConfigService(xContext _context) : base(_context)
        {
        }

    }
}
