/*
 * Gives a new FAQ an Order one above the highest existing one when none is supplied, counting
 * across every FAQ row rather than within any group.
 */
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Faq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore;

namespace velvoLix.Service.Infrastructure.Faq
{
    public class xFaqService: xModelManager<xFaq>
    {

        public xFaqService(xContext _context) : base(_context)
        {
        }

        protected override xResult OnBeforeInsert(xFaq t, IDbContextTransaction transaction)
        {
            // Order is text but is compared numerically. For example, "2" and "10" give "11".
            // Values that do not parse count as 0, and an empty table gives "1".
            if (t.Order == null)
                t.Order = (new xFaqService(context).ToList(a => a.Order).Select(a => int.TryParse(a, out var n) ? n : 0).DefaultIfEmpty().Max() + 1).ToString();

            return new xResult(xResultDefaults.Succed);
        }

        protected async override Task<xResult> OnBeforeInsertAsync(xFaq t, IDbContextTransaction transaction)
        {
            if (t.Order == null)
                t.Order = ((await new xFaqService(context).ToListAsync(a => a.Order)).Select(a => int.TryParse(a, out var n) ? n : 0).DefaultIfEmpty().Max() + 1).ToString();

            return new xResult(xResultDefaults.Succed);
        }
    }
}
