/*
 * Exposes the inherited xModelManager operations over xFaqItem rows, the entity xFaqItemService
 * handles, but without its per-FAQ Order numbering on insert.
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
    public class xBulletinServiceItemService : xModelManager<xFaqItem>
    {

        public xBulletinServiceItemService(xContext _context) : base(_context)
        {
        }

    }
}
