/*
 * Exposes the inherited xModelManager operations for xFaqPermission rows on the given xContext,
 * with no behavior added on top.
 */
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Faq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore;
using Hangfire.Storage;

namespace velvoLix.Service.Infrastructure.Faq
{
    public class xFaqPermissionService : xModelManager<xFaqPermission>
    {
        public xFaqPermissionService(xContext _context) : base(_context)
        {
        }

    }
}
