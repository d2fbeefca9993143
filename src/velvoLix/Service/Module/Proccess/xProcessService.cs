/*
 * Data-access service for processes whose delete hooks remove a process's dependants first. It
 * deletes all the process's versions, then all its permissions, each through its own service
 * inside the caller's transaction. The first failing child delete stops the cascade, and its
 * result is returned as the result of the process delete. The sync and async hooks follow the same
 * steps.
 */
using Microsoft.EntityFrameworkCore.Storage;
using velvoLix.Basic;
using velvoLix.Model.Module.Process;
using Serilog.Events;
using System.Threading.Tasks;

namespace velvoLix.Service.Module.Proccess
{
    public class xProcessService : xModelManager<xProcess>
    {
        public xProcessService(xContext _context) : base(_context)
        {
        }

        protected override xBasic.Common.xResult OnDelete(xProcess t, IDbContextTransaction transaction)
        {
            //Delete xProcessVersion
            var ProcessVersions = new xProcessVersionService(context).Where(x => x.xProcessId == t.Id).ToList();
            // xProcessVersionService's OnDelete fails for any version that is not a Draft. Such a
            // failure is returned at once, before any permission is touched.
            var processVersionService = new xProcessVersionService(context);
            foreach (var pv in ProcessVersions)
            {
                // Passing the caller's transaction keeps each child delete in the same transaction
                // as the process delete.
                var r = processVersionService.Delete(pv, false, transaction);
                if (r.IsSucced == false)
                {
                    return r;
                }
            }

            //Delete xProcessPermission
            var ProcessPermissions = new xProcessPermissionService(context).Where(x => x.xProcessId == t.Id).ToList();
            // Permissions are deleted only after every version delete has succeeded.
            var processPermissionService = new xProcessPermissionService(context);
            foreach (var pp in ProcessPermissions)
            {
                var r = processPermissionService.Delete(pp, false, transaction);
                if (r.IsSucced == false)
                {
                    return r;
                }
            }

            // Reached only when every child delete succeeded, or when the process had none.
            return new xBasic.Common.xResult();
        }

        /// <summary>
        /// Mirrors OnDelete step for step, with awaited queries and deletes.
        /// </summary>
        protected override async Task<xBasic.Common.xResult> OnDeleteAsync(xProcess t, IDbContextTransaction transaction)
        {
            //Delete xProcessVersion
            var ProcessVersions = await new xProcessVersionService(context).Where(x => x.xProcessId == t.Id).ToListAsync();
            var processVersionService = new xProcessVersionService(context);
            foreach (var pv in ProcessVersions)
            {
                var r = await processVersionService.DeleteAsync(pv, false, transaction);
                if (r.IsSucced == false)
                {
                    return r;
                }
            }

            //Delete xProcessPermission
            var ProcessPermissions = await new xProcessPermissionService(context).Where(x => x.xProcessId == t.Id).ToListAsync();
            var processPermissionService = new xProcessPermissionService(context);
            foreach (var pp in ProcessPermissions)
            {
                var r = await processPermissionService.DeleteAsync(pp, false, transaction);
                if (r.IsSucced == false)
                {
                    return r;
                }
            }

            return new xBasic.Common.xResult();
        }
    }
}
