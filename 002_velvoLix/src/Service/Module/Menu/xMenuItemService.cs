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

        /// <summary>
        /// Fills Order only when the caller left it null, as one past the highest Order in the same
        /// menu. For example, if the highest is 4 the new item gets 5.
        /// </summary>
        protected override xBasic.Common.xResult OnInsert(xMenuItem t, IDbContextTransaction transaction)
        {
            // If the highest Order is null, the nullable sum stays null and Order is left null.
            t.Order ??= new xMenuItemService(context).Where(a => a.xMenuId == t.xMenuId).Max(a => a.Order) + 1 ?? null;
            return new xBasic.Common.xResult();
        }

        protected override async Task<xBasic.Common.xResult> OnInsertAsync(xMenuItem t, IDbContextTransaction transaction)
        {
            // Must match OnInsert so sync and async inserts number items the same way.
            t.Order ??= await new xMenuItemService(context).Where(a => a.xMenuId == t.xMenuId).MaxAsync(a => a.Order) + 1 ?? null;
            return new xBasic.Common.xResult();
        }
    }
}
