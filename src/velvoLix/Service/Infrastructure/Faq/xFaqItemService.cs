/*
 * Numbers new FAQ items within their FAQ when no Order is given. Before insert, it reads the Order
 * strings of items with the same xFaqId and parses each one as an integer, counting unparsable
 * values as 0. It then sets Order to one more than the largest value, stored as text.
 */
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Faq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore;

namespace velvoLix.Service.Infrastructure.Faq
{
    public class xFaqItemService : xModelManager<xFaqItem>
    {

        public xFaqItemService(xContext _context) : base(_context)
        {
        }

        protected override xResult OnBeforeInsert(xFaqItem t, IDbContextTransaction transaction)
        {
            // Example: existing orders "1", "3" and "x" give 1, 3 and 0, so Order becomes "4".
            // With no items in that FAQ, DefaultIfEmpty yields 0 and Order becomes "1".
            if (t.Order == null)
                t.Order = (new xFaqItemService(context).Where(a => a.xFaqId == t.xFaqId).ToList(a => a.Order).Select(a => int.TryParse(a, out var n) ? n : 0).DefaultIfEmpty().Max() + 1).ToString();

            return new xResult(xResultDefaults.Succed);
        }

        protected async override Task<xResult> OnBeforeInsertAsync(xFaqItem t, IDbContextTransaction transaction)
        {
            // This is the async mirror, applying the same per-FAQ rule.
            if (t.Order == null)
                t.Order = ((await new xFaqItemService(context).Where(a => a.xFaqId == t.xFaqId).ToListAsync(a => a.Order)).Select(a => int.TryParse(a, out var n) ? n : 0).DefaultIfEmpty().Max() + 1).ToString();

            return new xResult(xResultDefaults.Succed);
        }

    }
}
