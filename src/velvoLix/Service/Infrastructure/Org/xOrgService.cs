/*
 * Checks organisation records before they are inserted or updated, and removes the records that
 * depend on an organisation before it is deleted. The insert and update hooks refuse a second
 * master organisation, a repeated non-empty Code or a repeated non-empty NationalId. Each of these
 * checks compares against rows with a different Id, so a record never conflicts with itself. The
 * delete hooks first refuse an organisation that still has non-system variables. They then delete
 * its org units, its variables and its group memberships, in that order, through the caller's
 * transaction. Each synchronous hook has an async twin with the same rules, and every helper
 * service is built on the shared context.
 */
using System.Net;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.IdentityModel.Tokens;
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Module.Basic;
using velvoLix.Service.Infrastructure.Group;
using velvoLix.Service.Module.Basic;

namespace velvoLix.Service.Infrastructure.Org
{
    /// <summary>
    /// Hooks that xModelManager calls for xOrg; each returns a failed xResult to report a problem,
    /// or a parameterless xResult when the record passes.
    /// </summary>
    public class xOrgService : xModelManager<xOrg>
    {
        /// <summary>
        /// The context given here is also passed to every helper service that the hooks create.
        /// </summary>
        public xOrgService(xContext _context) : base(_context)
        {
        }

        protected override xResult OnInsert(xOrg t, IDbContextTransaction transaction)
        {
            // Only one master organisation is allowed. For example, if org 5 is master and org 7
            // is inserted as master, the query finds org 5 and the insert fails; saving org 5
            // again passes because its own Id is excluded.
            if (t.IsMaster)
            {
                if (new xOrgService(context).Any(x => x.IsMaster == true && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError,
                        "نمیتوان بیش از یک سازمان بهره بردار تعریف کرد.");
                }
            }

            // Uniqueness applies only to a non-empty Code, so any number of organisations may
            // leave it blank.
            if (!t.Code.IsNullOrEmpty())
            {
                if (new xOrgService(context).Any(x => x.Code == t.Code && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "این کد سازمانی موجود است.");
                }
            }

            // NationalId follows the same rule as Code: an empty value is never checked for
            // duplicates.
            if (!t.NationalId.IsNullOrEmpty())
            {
                if (new xOrgService(context).Any(x => x.NationalId == t.NationalId && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "این شناسه ملی موجود است.");
                }
            }

            // Reached only when all three checks pass.
            return new xResult();
        }

        protected override async Task<xResult> OnInsertAsync(xOrg t, IDbContextTransaction transaction)
        {
            // The && short-circuits, so the master query runs only when this organisation is
            // marked as master.
            if (t.IsMaster && await new xOrgService(context).AnyAsync(x => x.IsMaster == true && x.Id != t.Id))
            {
                return new xResult(false, HttpStatusCode.InternalServerError,
                    "نمیتوان بیش از یک سازمان بهره بردار تعریف کرد.");
            }

            // The same Code rule as the synchronous hook, written as one condition.
            if (!t.Code.IsNullOrEmpty() && await new xOrgService(context).AnyAsync(x => x.Code == t.Code && x.Id != t.Id))
            {
                return new xResult(false, HttpStatusCode.InternalServerError, "این کد سازمانی موجود است.");
            }

            if (!t.NationalId.IsNullOrEmpty() &&
                await new xOrgService(context).AnyAsync(x => x.NationalId == t.NationalId && x.Id != t.Id))
            {
                return new xResult(false, HttpStatusCode.InternalServerError, "این شناسه ملی موجود است.");
            }

            return new xResult();
        }

        /// <summary>
        /// Update repeats the insert checks; because the record's own Id is excluded, an
        /// organisation can keep its current Code and NationalId.
        /// </summary>
        protected override xResult OnUpdate(xOrg t, IDbContextTransaction transaction)
        {
            if (t.IsMaster)
            {
                if (new xOrgService(context).Any(x => x.IsMaster == true && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError,
                        "نمیتوان بیش از یک سازمان بهره بردار تعریف کرد.");
                }
            }

            if (!t.Code.IsNullOrEmpty())
            {
                if (new xOrgService(context).Any(x => x.Code == t.Code && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "این کد سازمانی موجود است.");
                }
            }

            if (!t.NationalId.IsNullOrEmpty())
            {
                if (new xOrgService(context).Any(x => x.NationalId == t.NationalId && x.Id != t.Id))
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, "این شناسه ملی موجود است.");
                }
            }

            return new xResult();
        }

        /// <summary>
        /// Async form of the update checks, with the same short-circuit order as OnInsertAsync.
        /// </summary>
        protected override async Task<xResult> OnUpdateAsync(xOrg t, IDbContextTransaction transaction)
        {
            if (t.IsMaster && await new xOrgService(context).AnyAsync(x => x.IsMaster == true && x.Id != t.Id))
            {
                return new xResult(false, HttpStatusCode.InternalServerError,
                    "نمیتوان بیش از یک سازمان بهره بردار تعریف کرد.");
            }

            if (!t.Code.IsNullOrEmpty() && await new xOrgService(context).AnyAsync(x => x.Code == t.Code && x.Id != t.Id))
            {
                return new xResult(false, HttpStatusCode.InternalServerError, "این کد سازمانی موجود است.");
            }

            if (!t.NationalId.IsNullOrEmpty() &&
                await new xOrgService(context).AnyAsync(x => x.NationalId == t.NationalId && x.Id != t.Id))
            {
                return new xResult(false, HttpStatusCode.InternalServerError, "این شناسه ملی موجود است.");
            }

            return new xResult();
        }

        /// <summary>
        /// Deletion is blocked while user-defined variables exist; otherwise dependents are removed
        /// before the organisation itself.
        /// </summary>
        protected override xResult OnDelete(xOrg t, IDbContextTransaction transaction)
        {
            // Variables of type System do not block deletion; they are removed further down.
            if (new xVariableService(context).Any(c => c.xOrgId == t.Id && c.Type != xVariableType.System))
            {
                return new xResult(false, HttpStatusCode.InternalServerError,
                    "واحد " + t.Title + " دارای متغیر است.");
            }

            // Holds the result of the most recent child delete, so a failure can be returned
            // unchanged.
            xResult result = null;
            try
            {
                // The list is built before any row is deleted, so the query is not being read
                // while its rows are removed.
                var itemsInOrgUnit = new xOrgUnitService(context).Where(x => x.xOrgId == t.Id).ToList();
                var orgUnitService = new xOrgUnitService(context);
                foreach (var unit in itemsInOrgUnit)
                {
                    // Each child delete runs in the caller's transaction, and the first failure
                    // stops the cascade at once.
                    result = orgUnitService.Delete(unit, false, transaction);
                    if (!result.IsSucced)
                        return result;
                }

                // Only System-type variables can remain here, because the guard above already
                // rejected any others.
                var itemsInVar = new xVariableService(context).Where(x => x.xOrgId == t.Id).ToList();
                var varService = new xVariableService(context);
                foreach (var varia in itemsInVar)
                {
                    result = varService.Delete(varia, false, transaction);
                    if (!result.IsSucced)
                        return result;
                }

                // Group memberships are matched by xId against this organisation's Id.
                var itemsInGroup = new xInGroupService(context).Where(c => c.xId == t.Id).ToList();
                var xInGroupService = new xInGroupService(context);
                foreach (var g in itemsInGroup)
                {
                    result = xInGroupService.Delete(g, false, transaction);
                    if (!result.IsSucced)
                        return result;
                }

                // Reached only after every org unit, variable and membership delete has succeeded.
                return new xResult();
            }
            catch (System.Exception)
            {
                // Any exception from listing or deleting becomes this general failure, and the
                // exception details are not kept.
                return new xResult(false, HttpStatusCode.InternalServerError, "در حذف سازمان خطایی بوجود آمده است.");
            }
        }

        /// <summary>
        /// Async twin of OnDelete, with the same guard, the same order and the same early return.
        /// </summary>
        protected override async Task<xResult> OnDeleteAsync(xOrg t, IDbContextTransaction transaction)
        {
            if (await new xVariableService(context).AnyAsync(c => c.xOrgId == t.Id && c.Type != xVariableType.System))
            {
                return new xResult(false, HttpStatusCode.InternalServerError,
                    "واحد " + t.Title + " دارای متغیر است.");
            }

            xResult result = null;
            try
            {
                // The list is taken before deleting, as in the synchronous version.
                var itemsInOrgUnit = await new xOrgUnitService(context).Where(x => x.xOrgId == t.Id)
                    .ToListAsync();
                var xOrgUnitService = new xOrgUnitService(context);
                foreach (var unit in itemsInOrgUnit)
                {
                    result = await xOrgUnitService.DeleteAsync(unit, false, transaction);
                    if (!result.IsSucced)
                        return result;
                }

                var itemsInVar = await new xVariableService(context).Where(x => x.xOrgId == t.Id).ToListAsync();
                var xVarService = new xVariableService(context);
                foreach (var varia in itemsInVar)
                {
                    result = await xVarService.DeleteAsync(varia, false, transaction);
                    if (!result.IsSucced)
                        return result;
                }

                // Memberships are again matched on xId, the last step before success.
                var itemsInGroup = await new xInGroupService(context).Where(c => c.xId == t.Id).ToListAsync();
                var xInGroupService = new xInGroupService(context);
                foreach (var g in itemsInGroup)
                {
                    result = await xInGroupService.DeleteAsync(g, false, transaction);
                    if (!result.IsSucced)
                        return result;
                }

                return new xResult();
            }
            catch (System.Exception)
            {
                return new xResult(false, HttpStatusCode.InternalServerError, "در حذف سازمان خطایی بوجود آمده است.");
            }
        }
    }
}
