/*
 * Exposes the inherited xModelManager operations over xFaq rows, the entity xFaqService handles,
 * but without that service's Order numbering on insert.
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
    public class xBulletinService : xModelManager<xFaq>
    {

        public xBulletinService(xContext _context) : base(_context)
        {
        }
    }
}
