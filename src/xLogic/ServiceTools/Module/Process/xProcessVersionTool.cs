/*
 * Saves a process version through the service and, when it is published, demotes every other
 * published version of the same process to draft, removes the Hangfire recurring jobs of their
 * timer start events, and registers the new version's timer start events. It then saves the
 * context and, unless told otherwise, commits any open transaction.
 */
using System.Net;
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Basic;
using velvoLix.Model.Module.Process;
using velvoLix.Service.Module.Proccess;
using xLogic.BPM;

namespace xLogic.ServiceTools.Module.Process
{
    public static class xProcessVersionTool
    {
        /// <summary>
        /// saveChanges only controls the transaction commit; context.SaveChanges runs either way.
        /// </summary>
        public static xResult Update(this xProcessVersion processVersion, xContext context, Microsoft.AspNetCore.Http.HttpContext httpContext,bool saveChanges = true)
        {
            xResult result;
            xProcessVersionService processVersionService = new xProcessVersionService(context);
            result = processVersionService.Update(processVersion);
            if (!result.IsSucced)
                return result;
            //فعالسازی دیکشنری تایمر استپ های فرآیند منتشر شده
            if (processVersion.Type == PublishType.Published)
            {
                BPMN bpmn = new BPMN(context, httpContext);
                //فرآیند های فعال قبلی، تایمر استات های خود را حذف می کنند
                foreach (var oldPublishVersion in processVersionService.Where(a => a.xProcessId == processVersion.xProcessId && a.Id != processVersion.Id && a.Type == PublishType.Published).ToList())
                {
                    oldPublishVersion.Type = PublishType.Draft;
                    // A failed demotion returns at once, so versions demoted before it stay
                    // changed in the context, with nothing saved or committed here.
                    result =  processVersionService.Update(oldPublishVersion);
                    if (!result.IsSucced)
                    {
                        return result;
                    }
                    // Recurring jobs are removed by the start notation's Id as a string.
                    bpmn.GetTimerStartEvents(oldPublishVersion.Id).ForEach(startNotation => Hangfire.RecurringJob.RemoveIfExists(startNotation.Id.ToString()));
                }
                // تایمر استات های فرآیند جدید اضافه می شوند
                bpmn.GetTimerStartEvents(processVersion.Id).ForEach(startNotation => { SetOrUpdateTimerFunctions.AddOrUpdateTimerStartChecker(bpmn, startNotation.Id); });
            }
            context.SaveChanges();
            if (saveChanges)
            {
                try
                {
                    // With no open transaction nothing is committed, yet success is still
                    // returned.
                    context.Database.CurrentTransaction?.Commit();
                }
                catch (Exception ex)
                {
                    return new xResult(false, HttpStatusCode.InternalServerError, ex.Message, ex);
                }
            }
            return new xResult(xResultDefaults.Succed);
        }
    }
}
