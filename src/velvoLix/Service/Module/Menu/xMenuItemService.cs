/*
 * Data-access service for menu items. Its insert hooks give an item that has no Order the next
 * position in its menu, so new items go to the end.
 */
using Microsoft.EntityFrameworkCore.Storage;
using velvoLix.Basic;
using velvoLix.Model.Module.Menu;
using Serilog.Events;
using System.Threading.Tasks;
using velvoLix.Model.Module.Process;

namespace velvoLix.Service.Module.Menu
{
    public class xMenuItemService : xModelManager<xMenuItem>
    {
        public xMenuItemService(xContext _context) : base(_context)
        {
        }

        protected override xBasic.Common.xResult OnBeforeInsert(xMenuItem t, IDbContextTransaction transaction)
        {
            // Order is filled only when null. It becomes the largest Order among items with the
            // same xMenuId plus one, or 1 when the menu has no items, so existing orders 1, 2 and
            // 5 give 6.
            t.Order ??= (new xMenuItemService(context).Where(a => a.xMenuId == t.xMenuId).Max(a => a.Order) ?? 0) + 1;
            return new xBasic.Common.xResult();
        }

        protected override async Task<xBasic.Common.xResult> OnBeforeInsertAsync(xMenuItem t, IDbContextTransaction transaction)
        {
            // Must match OnBeforeInsert so sync and async inserts number items the same way.
            t.Order ??= (await new xMenuItemService(context).Where(a => a.xMenuId == t.xMenuId).MaxAsync(a => a.Order) ?? 0) + 1;
            return new xBasic.Common.xResult();
        }
    }
}
