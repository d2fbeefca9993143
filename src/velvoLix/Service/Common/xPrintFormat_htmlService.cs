/*
 * Exposes the inherited xModelManager operations for xPrintFormat_html rows on the given xContext,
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
    public class xPrintFormat_htmlService : xModelManager<xPrintFormat_html>
    {

        public xPrintFormat_htmlService(xContext _context) : base(_context)
        {
        }

    }
}
