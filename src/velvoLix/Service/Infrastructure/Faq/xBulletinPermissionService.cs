/*
 * Exposes the inherited xModelManager operations over xFaqPermission rows, the same entity
 * xFaqPermissionService handles, with no overrides of its own.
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
    public class xBulletinPermissionService : xModelManager<xFaqPermission>
    {
        public xBulletinPermissionService(xContext _context) : base(_context)
        {
        }

    }
}
