using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Common;
using velvoLix.Service.Core.Primitives;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore;
using ViewsExcel;
using static ViewsExcel.Union;
using Hangfire.Storage;

namespace velvoLix.Service.Common
{
    /// <summary>
    /// Store for xPrintFormat records. It adds no hooks beyond what xModelManager provides.
    /// </summary>
    public class xPrintFormatService : xModelManager<xPrintFormat>
    {

        public xPrintFormatService(xContext _context) : base(_context)
        {
        }

    }
}
