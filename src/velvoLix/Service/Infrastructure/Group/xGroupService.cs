/*
 * Keeps xGroup records through the xModelManager hooks. Inserts and updates pass the group to
 * xValuesTools.SaveEncryptedData inside the caller's transaction. Updates first run
 * xInGroupTool.SecurityChangeAccourdOnInGroupAsync for every membership row of the group. Deletes
 * are refused for every group. Each hook stops at the first failed step and hands that xResult
 * back unchanged, and getAllxOrgPostGroup collects the groups that a list of org posts belong to
 * by reading xInGroup rows straight from the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Infrastructure.Org;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using velvoLix.Service.Common;

namespace velvoLix.Service.Infrastructure.Group
{
    public class xGroupService : xModelManager<xGroup>
    {
        public xGroupService(xContext _context) : base(_context)
        {
        }
        /// <summary>
        /// The only insert step is SaveEncryptedData on the shared context and transaction. A
        /// failed result is returned as-is; otherwise a new success result is returned.
        /// </summary>
        protected override xResult OnInsert(xGroup t, IDbContextTransaction transaction)
        {
            xResult result = xValuesTools.SaveEncryptedData(t, this.context, false, transaction);
            if (!result.IsSucced)
            {
                return result;
            }
            return new xResult(xResultDefaults.Succed);

        }

        /// <summary>
        /// Same steps as OnInsert. Nothing is awaited, so the task completes synchronously.
        /// </summary>
        protected override async System.Threading.Tasks.Task<xResult> OnInsertAsync(xGroup t, IDbContextTransaction transaction)
        {
            xResult result = xValuesTools.SaveEncryptedData(t, this.context, false, transaction);
            if (!result.IsSucced)
            {
                return result;
            }
            return new xResult(xResultDefaults.Succed);
        }

        protected override xResult OnUpdate(xGroup t, IDbContextTransaction transaction)
        {

            // Memberships are listed before the group is saved, so every xInGroup row of this
            // group goes through the security tool first. A group with no members goes straight to
            // the save.
            var xInGroups = new xInGroupService(this.context).Where(a => a.xGroupId == t.Id).ToList();
            foreach (var item in xInGroups)
            {
                // This blocks on the async tool through .Result. The first failing membership ends
                // the update, so later memberships are not processed and the group is not saved.
                xResult result = xInGroupTool.SecurityChangeAccourdOnInGroupAsync(item, this.context, false).Result;
                if (!result.IsSucced)
                {
                    return result;
                }
            }

            // This runs only after every membership has succeeded.
            xResult result2 = xValuesTools.SaveEncryptedData(t, this.context, false, transaction);
            if (!result2.IsSucced)
            {
                return result2;
            }

            return new xResult(xResultDefaults.Succed);
        }



        protected override async System.Threading.Tasks.Task<xResult> OnUpdateAsync(xGroup t, IDbContextTransaction transaction)
        {
            // Async twin of OnUpdate: memberships are awaited one at a time, in list order, before
            // the save.
            var xInGroups = new xInGroupService(this.context).Where(a => a.xGroupId == t.Id).ToList();
            foreach (var item in xInGroups)
            {
                xResult result = await xInGroupTool.SecurityChangeAccourdOnInGroupAsync(item, this.context, false);
                if (!result.IsSucced)
                {
                    return result;
                }
            }

            xResult result2 = xValuesTools.SaveEncryptedData(t, this.context, false, transaction);
            if (!result2.IsSucced)
            {
                return result2;
            }

            return new xResult(xResultDefaults.Succed);
        }

        protected override xResult OnDelete(xGroup t, IDbContextTransaction transaction)
        {
            // Deletion is refused for every group, with a 500 status and a message saying the
            // group cannot be deleted.
            return new xResult(false, HttpStatusCode.InternalServerError, "نمیتوان گروه را حذف کرد.");
        }


        protected override async System.Threading.Tasks.Task<xResult> OnDeleteAsync(xGroup t, IDbContextTransaction transaction)
        {
            // Mirrors OnDelete without awaiting anything.
            return new xResult(false, HttpStatusCode.InternalServerError, "نمیتوان گروه را حذف کرد.");
        }



        /// <summary>
        /// Runs one query per post, matching xInGroup.xId to the post's Id and projecting each
        /// match to its group. Results are appended in input order without removing repeats, so if
        /// posts A and B are both in group G, G appears twice. An empty input list gives an empty
        /// result.
        /// </summary>
        public List<xGroup> getAllxOrgPostGroup(List<xOrgPost> xOrgPosts)
        {
            List<xGroup> groups = new List<xGroup>();
            foreach (var item in xOrgPosts)
            {
                var xgroup = context.xInGroups.Where(a => a.xId == item.Id).Include(a => a.xGroup).Select(a => a.xGroup).ToList();
                groups.AddRange(xgroup);
            }

            return groups;
        }

    }
}
