/*
 * Manages xIndicator records and adds one delete rule on top of xModelManager: an indicator cannot
 * be removed while any xIndicatorDetail row points at it through xIndicatorId.
 */
using System.Net;
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Common;
using Microsoft.EntityFrameworkCore.Storage;

namespace velvoLix.Service.Infrastructure.Indicator
{
    public class xIndicatorService : xModelManager<xIndicator>
    {
        public xIndicatorService(xContext _context) : base(_context)
        {
        }


        protected override xResult OnDelete(xIndicator t, IDbContextTransaction transaction)
        {
            // With zero matching details the delete goes ahead with a success result. With one or
            // more, it fails with a 500 status and a message saying the indicator has instances.
            if (new xIndicatorDetailService(this.context).Any(a => a.xIndicatorId == t.Id))
            {
                return new xResult(false, HttpStatusCode.InternalServerError, "اندیکاتور دارای نمونه است");
            }
            return new xResult(xResultDefaults.Succed);
        }

        protected override async System.Threading.Tasks.Task<xResult> OnDeleteAsync(xIndicator t, IDbContextTransaction transaction)
        {
            // Uses the synchronous Any, so this async hook does its check without awaiting.
            if (new xIndicatorDetailService(this.context).Any(a => a.xIndicatorId == t.Id))
            {
                return new xResult(false, HttpStatusCode.InternalServerError, "اندیکاتور دارای نمونه است");
            }
            return new xResult(xResultDefaults.Succed);
        }

    }
}
