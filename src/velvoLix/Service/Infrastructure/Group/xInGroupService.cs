/*
 * Manages xInGroup membership rows and keeps related security data in step with them. On insert
 * and update, it first saves the row's encrypted values and then has xInGroupTool recompute
 * security for the membership. On delete, it only runs the recompute. Updates recompute for both
 * the new and the stored row, but only when their encrypted data differs; the stored row is read
 * into a field before the update for that comparison. Each step returns the first failed result it
 * meets.
 */
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Group;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore;
using velvoLix.Service.Common;

namespace velvoLix.Service.Infrastructure.Group
{
    public class xInGroupService : xModelManager<xInGroup>
    {
        public xInGroupService(xContext _context) : base(_context)
        {
        }


        /// <summary>
        /// This returns the group's rows that are not flagged as removed, queried directly on the
        /// context's xInGroups set rather than through the inherited query methods.
        /// </summary>
        public List<xInGroup> GetxInGroupsInxGroupById(Guid gid)
        {
            return context.xInGroups.Where(x => x.IsRemoved == false && x.xGroupId == gid).ToList();
        }

        protected override xResult OnInsert(xInGroup t, IDbContextTransaction transaction)
        {
            var result = xValuesTools.SaveEncryptedData(t, context, false, transaction);
            if (!result.IsSucced) return result;
            // The sync hook blocks on the async tool with .Result, so the recompute finishes
            // before the hook returns.
            result = xInGroupTool.SecurityChangeAccourdOnInGroupAsync(t,context,false).Result;
            if (!result.IsSucced) return result;
            return result;
        }

        protected async override Task<xResult> OnInsertAsync(xInGroup t, IDbContextTransaction transaction)
        {
            var result = xValuesTools.SaveEncryptedData(t, context, false, transaction);
            if (!result.IsSucced) return result;
            return await xInGroupTool.SecurityChangeAccourdOnInGroupAsync(t, context, false);
        }

        /// <summary>
        /// The stored row before the update, read while it is still unchanged.
        /// </summary>
        private xInGroup? oldt;

        protected override xResult OnBeforeUpdate(xInGroup t, IDbContextTransaction transaction)
        {
            // This must run before OnUpdate on the same instance. If no stored row is found, oldt
            // stays null and the update skips the recompute entirely.
            oldt = new xInGroupService(context).GetById(t.Id);
            return new xResult(xResultDefaults.Succed);
        }

        protected async override Task<xResult> OnBeforeUpdateAsync(xInGroup t, IDbContextTransaction transaction)
        {
            oldt = await new xInGroupService(context).GetByIdAsync(t.Id);
            return new xResult(xResultDefaults.Succed);
        }

        protected override xResult OnUpdate(xInGroup t, IDbContextTransaction transaction)
        {
            var result = xValuesTools.SaveEncryptedData(t, context, false,transaction);
            if (!result.IsSucced) return result;
            // The recompute runs only when the encrypted data of the new row and the stored row
            // differ. If both produce the same value, only the encrypted values are saved.
            if (oldt != null)
                if (xValuesTools.EncryptedData(t) != xValuesTools.EncryptedData(oldt))
                {
                    result = xInGroupTool.SecurityChangeAccourdOnInGroupAsync(t, context, false).Result;
                    if (!result.IsSucced) return result;
                    // The stored row is recomputed as well, so security derived from the
                    // membership's previous values is refreshed alongside the new ones.
                    result = xInGroupTool.SecurityChangeAccourdOnInGroupAsync(oldt, context, false).Result;
                    if (!result.IsSucced) return result;
                }
            return new xResult(xResultDefaults.Succed);
        }

        protected async override Task<xResult> OnUpdateAsync(xInGroup t, IDbContextTransaction transaction)
        {
            var result = xValuesTools.SaveEncryptedData(t, context, false,transaction);
            if (!result.IsSucced) return result;
            // This is the async mirror of OnUpdate, relying on oldt set by OnBeforeUpdateAsync on
            // this same instance.
            if (oldt != null )
                if (xValuesTools.EncryptedData(t) != xValuesTools.EncryptedData(oldt))
                {
                    result = await xInGroupTool.SecurityChangeAccourdOnInGroupAsync(t, context, false);
                    if (!result.IsSucced) return result;
                    result = await xInGroupTool.SecurityChangeAccourdOnInGroupAsync(oldt, context, false);
                    if (!result.IsSucced) return result;
                }
            return new xResult(xResultDefaults.Succed);
        }

        /// <summary>
        /// Delete only triggers the recompute for the removed row; no encrypted values are saved
        /// here.
        /// </summary>
        protected override xResult OnDelete(xInGroup t, IDbContextTransaction transaction)
        {
            return xInGroupTool.SecurityChangeAccourdOnInGroupAsync(t,context,false).Result;
        }


        protected async override Task<xResult> OnDeleteAsync(xInGroup t, IDbContextTransaction transaction)
        {
            return await xInGroupTool.SecurityChangeAccourdOnInGroupAsync(t, context, false);
        }
    }
}
