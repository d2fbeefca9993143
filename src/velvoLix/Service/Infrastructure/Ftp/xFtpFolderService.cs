/*
 * Exposes the inherited xModelManager operations for xFtpFolder rows on the given xContext, with
 * no behavior added on top.
 */
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Ftp;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore;
using Hangfire.Storage;

namespace velvoLix.Service.Infrastructure.Ftp
{
    public class xFtpFolderService : xModelManager<xFtpFolder> 
    {

        public xFtpFolderService(xContext _context) : base(_context)
        {
        }

    }
}
