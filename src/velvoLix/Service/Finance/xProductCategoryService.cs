/*
 * Exposes the inherited xModelManager operations for xProductCategory rows on the given xContext,
 * with no behavior added on top.
 */
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Finance;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore;
using Hangfire.Storage;

namespace velvoLix.Service.Finance
{
    public class xProductCategoryService : xModelManager<xProductCategory> 
    {

        public xProductCategoryService(xContext _context) : base(_context)
        {
        }

    }
}
