/*
 * Exposes the inherited xModelManager operations for xPivotTableShare rows on the given xContext,
 * with no behavior added on top.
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
    public class xPivotTableShareService : xModelManager<xPivotTableShare> 
    {

        public xPivotTableShareService(xContext _context) : base(_context)
        {
        }

    }
}
