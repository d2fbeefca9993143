/*
 * Sets an invoice's state and, when the invoice is tied to a flow step, closes that step and moves
 * its process on. A paid invoice marks the step accepted, while an expired or cancelled one marks
 * it rejected. In both cases the step is saved, the next steps of the process version are run, and
 * a redirect link is taken from that run. Other states only pick a link back to the step or the
 * invoice. Changes are then saved, the current transaction is committed when asked, and any
 * scheduled expiry job is deleted before the link is returned.
 */
using velvoLix.Model.Finance;
using velvoLix.Basic;
using velvoLix.Service.Finance;
using xBasic.Common;
using System;
using System.Net;
using System.Linq;
using velvoLix.Service.Module.Flow;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.IdentityModel.Tokens;
using velvoLix.Model.Module.Flow;
using Hangfire;
using xLogic.BPM;

namespace xLogic.ServiceTools.Finance
{
    public static class xInvoiceTool
    {
        public static xResult SetInvoiceResult(Guid invoiceId, InvoiceState invoiceState, xContext context, HttpContext httpContext = null,bool IsSaveChange = true, IDbContextTransaction transaction = null)
        {
            // Redirect link carried in the result; every branch below sets it.
            var Link = "";
            var invoice = new xInvoiceService(context).GetById(invoiceId);
            // The entity loaded above is the one updated; this separate query only supplies the
            // linked step and its process version id.
            var invoiceQuery = new xInvoiceService(context).Where(a => a.Id == invoiceId);
            // Projects the linked flow step and the process version it belongs to (null without a
            // step). FirstOrDefault gives null for an unknown id, and the next line then throws.
            var invoiceObj = invoiceQuery.ToList(a => new {flowStep = a.xFlowStep , processVersionId = (Guid?)a.xFlowStep.xNotation.xProcessVersionId}).FirstOrDefault();
            var flowStep = invoiceObj.flowStep;

            invoice.State = invoiceState;

            var resInvoiceUpdate = new xInvoiceService(context).Update(invoice, false, transaction);
            // A failed invoice update returns at once, before any step, save, commit or job
            // deletion happens.
            if (!resInvoiceUpdate.IsSucced)
            {
                return resInvoiceUpdate;
            }

            if (invoiceState == InvoiceState.paid)
            {
                if (flowStep != null)
                {
                    flowStep.ParaphName = "Accept";
                    flowStep.ParaphColor = "green";
                    flowStep.ParaphIcon = "ki-outline fs-4 ki-check-square";
                    flowStep.ParaphTitle = "پرداخت موفق";
                    flowStep.ParaphType = ParaphType.Accept;
                    flowStep.State = xFlowStepState.Done;

                    flowStep.ParaphOn = DateTime.UtcNow;
                    var resFlowStepUpdate = new xFlowStepService(context).Update(flowStep, false, transaction);
                    if (!resFlowStepUpdate.IsSucced)
                    {
                        return resFlowStepUpdate;
                    }

                    // Runs the steps that follow this one in its process version; a failure
                    // returns before SaveChanges and before the expiry job is deleted.
                    var result = new BPMN(context, httpContext).ExecuteNextsOfFlowStep(flowStep,invoiceObj.processVersionId.Value);
                    if (!result.IsSucced)
                    {
                        return result;
                    }
                    // Default link to the step's action result page, replaced by the run's own
                    // redirect link when the run returns data.
                    Link = $"/jupyter/process/ActionResult?fsid={flowStep.Id}";
                    if (result.Data != null)
                    {
                        Link = ((BPMN.BPMNExecuteResult)result.Data).RedirectLink;
                    }
                }
                else
                {

                    Link = $"/jupyter/Invoice?id={invoiceId}";
                }
            }
            else if(invoiceState is InvoiceState.Expire or InvoiceState.Cancel)
            {
                if (flowStep != null)
                {
                    flowStep.ParaphName = "Reject";
                    flowStep.ParaphColor = "red";
                    flowStep.ParaphIcon = "ki-outline ki-cross-square";
                    flowStep.ParaphTitle = "پرداخت لغو/منقضی شده";
                    flowStep.ParaphType = ParaphType.Reject;
                    flowStep.State = xFlowStepState.Done;

                    flowStep.ParaphOn = DateTime.UtcNow;
                    var resFlowStepUpdate = new xFlowStepService(context).Update(flowStep, false, transaction);
                    if (!resFlowStepUpdate.IsSucced)
                    {
                        return resFlowStepUpdate;
                    }

                    var result = new BPMN(context, httpContext).ExecuteNextsOfFlowStep(flowStep, invoiceObj.processVersionId.Value);
                    if (!result.IsSucced)
                    {
                        return result;
                    }
                    Link = $"/jupyter/process/ActionResult?fsid={flowStep.Id}";
                    if (result.Data != null)
                    {
                        Link = ((BPMN.BPMNExecuteResult)result.Data).RedirectLink;
                    }
                }
                else
                {

                    Link = $"/jupyter/Invoice?id={invoiceId}";
                }
            }
            else
            {
                // Any other state leaves the step and the process untouched and only points back
                // to the step's action page or to the invoice.
                if (flowStep != null)
                {
                    Link = $"/jupyter/process/act?fsid={flowStep.Id}";
                }
                else
                {
                    Link = $"/jupyter/Invoice?id={invoiceId}";
                }
            }

            context.SaveChanges();
            if(IsSaveChange)
            {
                // Commits only when a transaction is open on a live connection; with IsSaveChange
                // false the commit is left to the caller.
                if (context.Database.CurrentTransaction?.GetDbTransaction().Connection != null)
                {
                    context.Database.CurrentTransaction.Commit();
                }
            }
            

            // Deletes the scheduled expiry job once the new state is set, so that job no longer
            // runs for this invoice.
            if (!invoice.ExpireJobId.IsNullOrEmpty())
            {
                BackgroundJob.Delete(invoice.ExpireJobId);
            }

            // The success result carries the link in a BPMNExecuteResult, the same shape the
            // process run returns.
            return new xResult(true,HttpStatusCode.OK, "عملیات موفقیت آمیز انجام شد",new BPMN.BPMNExecuteResult { RedirectLink = Link });
        }
    }
}
