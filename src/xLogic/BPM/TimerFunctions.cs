/*
 * Runs the background jobs behind timed work in processes and invoices: expiring an invoice,
 * starting process instances from a timer start event, firing timers attached to a task, and
 * moving a flow past an intermediate timer. Jobs are scheduled through Hangfire, and each one
 * works through services built on the single xContext it was given. The three process-timer
 * methods end by saving changes and committing the context's current transaction, or roll it back
 * and log on failure. When one of those methods is given a retry cycle such as "R3/PT5M", it
 * schedules itself again with its repeat count raised by one. A job whose notation or step is gone
 * or already done removes its own timer instead of running.
 */
using velvoLix.Service.Module.Form;
using velvoLix.Service.Module.Proccess;
using xLogic.ServiceTools.Module.Form;
using System;
using xBasic.Common;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using xBasic.Convert;
using xBasic.Date;
using velvoLix.Service.Module.Flow;
using velvoLix.Model.Module.Form;
using xBasic.Interface;
using Microsoft.AspNetCore.Http;
using velvoLix;
using velvoLix.Model.Basic;
using velvoLix.Service.Finance;
using xLogic.Parser;
using velvoLix.Basic;
using Hangfire;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Serilog.Events;
using Microsoft.VisualBasic;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Security;
using Microsoft.IdentityModel.Tokens;
using System.Data.Common;
using Microsoft.EntityFrameworkCore.Storage;
using xLogic.ServiceTools.Finance;
using System.Reflection;

namespace xLogic.BPM
{
    /// <summary>
    /// Jobs are scheduled with BackgroundJob.Schedule&lt;TimerFunctions&gt;, so each run calls a
    /// method on an instance built around one xContext.
    /// </summary>
    public class TimerFunctions
    {
        /// <summary>
        /// Every service created in the job methods gets this context, so their changes go into the
        /// same SaveChanges and the same current transaction.
        /// </summary>
        xContext context { get; set; }

        public TimerFunctions(xContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Marks the invoice expired, then asks xInvoiceTool to apply the expire result. A failed
        /// result reruns the whole method after ten minutes with one retry fewer. With the default
        /// of 3, reruns get 2, then 1, then 0, so the job runs at most four times.
        /// </summary>
        public  void expireInvoice(Guid invoiceId,int retryTimes = 3)
        {
            var invoice = new xInvoiceService(context).GetById(invoiceId);

            // A missing invoice ends the job with no retry.
            if (invoice == null)
            {
                return;
            }

            // The state is set before the result call, so every rerun sets and updates it again.
            invoice.State = velvoLix.Model.Finance.InvoiceState.Expire;
            new xInvoiceService(context).Update(invoice);


            if (!xInvoiceTool.SetInvoiceResult(invoice.Id, velvoLix.Model.Finance.InvoiceState.Expire, context, null, true).IsSucced && retryTimes > 0)
            {
                // PT10M is the ISO 8601 duration for ten minutes.
                BackgroundJob.Schedule<TimerFunctions>((a) => a.expireInvoice(invoiceId, retryTimes - 1), TimeSpanConvert.ParseIso8601Duration("PT10M"));
            }
        }

        /// <summary>
        /// Starts one process instance for each item of the start event's comma-separated
        /// StartListItem property. Each item is saved and committed separately, and the failures
        /// are gathered so that a retry repeats only those items. An empty StartListItem starts
        /// nothing and schedules no retry. Errors are logged and retried in the catch below, not
        /// passed to the caller.
        /// </summary>
        public  Task CheckTimerStartEvent(Guid startEventGuid,string retryCycle = "",int repeated = 0, string? items = null)
        {
            // A retry is handed the items that failed; the first run (items null) takes the whole list.
            var retryItems = items;
            try
            {
                BPMN bpmn = new BPMN(context);
                var startEvent = new xNotationService(context).Where(a => a.Id == startEventGuid).Include("xProcessVersion.xProcess").FirstOrDefault();
                // An event that is gone, or whose version is not Published, no longer needs its
                // schedule, so the recurring job keyed by the event's Guid string is removed.
                if (startEvent == null || startEvent.xProcessVersion?.Type != velvoLix.Model.Module.Process.PublishType.Published)
                {
                    RecurringJob.RemoveIfExists(startEventGuid.ToString());
                    return Task.CompletedTask;
                }
                // A disabled process skips this run but keeps its recurring job, so later runs
                // check again.
                if (startEvent.xProcessVersion.xProcess.IsEnable == false)
                {
                    return Task.CompletedTask;
                }

                // Only spaces are trimmed here. The list is split on commas below, and each item
                // is trimmed again.
                string StartListItem = bpmn.GetExtensionProperty(startEventGuid, null, "StartListItem").Trim(' ');
                if(StartListItem != "")
                {

                    // fid may be null. In that case no form fields are set, and Instance gets
                    // empty field lists.
                    var fid = startEvent.xProcessVersion.xFormId;
                    var flowProccessVersion = startEvent.xProcessVersionId;


                    bool IsError = false;
                    string Error = "";
                    var failedItems = new List<string>();
                    // For StartListItem "a,b,c" where only b fails, the retry is handed "b".
                    foreach (var item in (items ?? StartListItem).Split(","))
                    {

                        // IsError stays true once any item has failed, so each later item first
                        // rolls back whatever transaction is still open on a live connection.
                        if (IsError)
                        {
                            if (context.Database.CurrentTransaction?.GetDbTransaction()?.Connection != null)
                                context.Database.CurrentTransaction.Rollback();
                        }

                        // Blank entries, as in "a,,b", are skipped and not counted as failures.
                        if (!item.Trim().IsNullOrEmpty())
                        {

                            try
                            {

                                List<velvoLix.Model.Module.Form.xField> FieldsData = new List<velvoLix.Model.Module.Form.xField>();
                                List<velvoLix.Model.Module.Form.xField> fields = new List<velvoLix.Model.Module.Form.xField>();
                                if (fid != null)
                                {
                                    // Properties named "set:<column>", matched without regard to
                                    // case, fill form fields before the instance is created. In
                                    // each value, {item} is replaced by the trimmed item, and the
                                    // result goes through xParser with the Shamsi date convertor.
                                    // Column names with no matching field are ignored.
                                    bpmn.GetExtensionProperties(startEventGuid).ForEach(p =>
                                    {
                                        string key = bpmn.ValueOfParam(p.Id, "name");
                                        if (key.ToLower().StartsWith("set:"))
                                        {
                                            // For "set:Amount" this takes "Amount". The field is
                                            // matched by form and by name without regard to case.
                                            string colName = key.Split(':')[1];
                                            var field = new xFieldService(context).FirstOrDefault(a => a.xFormId == fid && a.Name.ToLower() == colName.ToLower());
                                            if (field != null)
                                            {
                                                string value = xParser.ProcessInput(bpmn.ValueOfParam(p.Id, "value").Replace("{item}", item.Trim()),context,new ShamsiDateConvertor(), null);

                                                field.Value = value;
                                                fields.Add(field);
                                                // fields holds the tracked field passed to Instance.
                                                // FieldsData holds a clone, kept for the step data
                                                // written later.
                                                FieldsData.Add(field.Clone());
                                            }
                                        }
                                    });
                                }


                                // The estimated time is read from the start event, as CallMessage
                                // reads it.
                                var result = bpmn.Instance(context, fid, flowProccessVersion, null,bpmn.GetExtensionProperty(startEventGuid, null, "EstimatedTime"), fields);

                                // When Instance fails, its description is recorded and the loop
                                // moves to the next item with no step and no commit.
                                if (!result.IsSucced)
                                {
                                    Error += result.Description + "\n---\n";
                                    failedItems.Add(item);
                                    IsError = true;
                                    continue;

                                }

                                // result.Data holds the new flow's Guid.
                                var flow = new xFlowService(context).Where(a => a.Id == (Guid)result.Data).FirstOrDefault();

                                
                                    List<velvoLix.Model.Module.Form.xField> afterfields = new List<velvoLix.Model.Module.Form.xField>();
                                    if (fid != null)
                                    {
                                        // Properties named "after:set:<column>" are read after the
                                        // flow exists. Their values go through UseParser with the
                                        // flow id, so they can refer to the new flow, and they are
                                        // written to the flow's form entry.
                                        bpmn.GetExtensionProperties(startEventGuid).ForEach(p =>
                                        {
                                            string key = bpmn.ValueOfParam(p.Id, "name");
                                            if (key.ToLower().StartsWith("after:set:"))
                                            {
                                                // For "after:set:Amount" the column is the third
                                                // part, "Amount".
                                                string colName = key.Split(':')[2];
                                                var field = new xFieldService(context).FirstOrDefault(a => a.xFormId == fid && a.Name.ToLower() == colName.ToLower());
                                                if (field != null)
                                                {
                                                    string value = bpmn.UseParser(bpmn.ValueOfParam(p.Id, "value").Replace("{item}", item.Trim()), flow.Id);

                                                    field.Value = value;
                                                    afterfields.Add(field);
                                                    FieldsData.Add(field.Clone());
                                                }
                                            }
                                        });

                                        //update form Field
                                        xDynamicFormService.Update(context, new xFormService(context).First(a => a.Id == fid), afterfields, (Guid)flow.EntryId); 
                                    }

              
                                // Saves the created flow and the form updates made so far.
                                context.SaveChanges();
                                // The initiator expression comes from the start event. If it
                                // is not empty, it must parse as a Guid, and it replaces the
                                // flow's cover id.
                                var initiator = bpmn.UseParser(bpmn.ValueOfParam(startEventGuid, "initiator").Replace("{item}", item.Trim()),flow.Id);
                                // Guid.Parse throws on text that is not a Guid, and the catch
                                // below turns that into a failed item.
                                if (!initiator.IsNullOrEmpty())
                                {
                                    flow.xCoverId = Guid.Parse(initiator);
                                    new xFlowService(context).Update(flow);
                                }
                                // Records the start event as a step of the flow that is already
                                // Done. result.Data is the new xFlowStep.
                                result = bpmn.InsertStep(flow.Id,startEvent.Id, null, xFlowStepState.Done);

                                if (!result.IsSucced)
                                {
                                    Error += result.Description + "\n---\n";
                                    failedItems.Add(item);
                                    IsError = true;
                                    continue;

                                }

                                xFlowStep xFlowStep = (xFlowStep)result.Data;

                                 // The step's data is the serialized system act data built from
                                 // FieldsData, which holds both the set: and the after:set:
                                 // values.
                                 result = xFormTool.InsertFlowStepData(xFlowStep.Id, JsonSerializer.Serialize(xFormTool.GetSystemActData(xFlowStep,context,outMyAccessList:FieldsData, entryId:flow.EntryId)),context);

                         

                                // A failed data insert fails the item before its next steps run.
                                if (!result.IsSucced)
                                {
                                    Error += result.Description + "\n---\n";
                                    failedItems.Add(item);
                                    IsError = true;
                                    continue;

                                }

                                // Moves the flow on from the start event's step, within the start
                                // event's process version.
                                bpmn.ExecuteNextsOfFlowStep(xFlowStep,startEvent.xProcessVersionId);

                                try
                                {
                                    // A failed save or commit marks only this item as failed, and
                                    // the loop goes on to the next item.
                                    context.SaveChanges();
                                    context.Database.CurrentTransaction?.Commit();

                                }
                                catch (Exception ex)
                                {
                                    Error += ex.Message + "\n---\n";
                                    failedItems.Add(item);
                                    IsError = true;

                                }


                            }
                            catch (Exception ex)
                            {
                                // Any other exception in this item, including one from the parser
                                // or a service, fails only this item.
                                Error += ex.Message + "\n---\n";
                                failedItems.Add(item);
                                IsError = true;
                            }

                        }

                    }

                    // All item errors are joined with "---" separators and thrown together. This
                    // sends the run through the shared logging and retry path below, which retries
                    // only the failed items.
                    retryItems = string.Join(",", failedItems);
                    // When every item succeeds, nothing is thrown and no retry is scheduled.
                    if (Error != "")
                        throw new Exception(Error);
                }



            }
            catch (Exception ex)
            {

                // Undoes the uncommitted work of the current transaction, but only while it still
                // has a connection.
                if (context.Database.CurrentTransaction?.GetDbTransaction()?.Connection != null)
                    context.Database.CurrentTransaction.Rollback();

                xLoger.Log(LogEventLevel.Error, xLogType.System, xResultType.Failed, $"Faild when CheckTimerStartEvent (startEventGuid:{startEventGuid})",
                    exception: ex, input: new { startEventGuid = startEventGuid });


                // Without a retry cycle, a failure is only logged. If the failure came before the
                // loop set retryItems, that value still holds the incoming items, so a first run
                // retries the whole list.
                if (!retryCycle.IsNullOrEmpty())
                {
                    //R/P5Y2M28DT10H30M15S
                    if (retryCycle[0] == 'R')
                    {
                        // "R/PT5M" retries without limit. For "R3/PT5M" the part before '/' is
                        // "R3", which gives a limit of 3. Runs with repeated 0, 1 and 2 schedule a
                        // retry and the run with 3 does not, so there are three retries in all.
                        // The part after '/' is the delay.
                        if (retryCycle[1] == '/' || repeated < Convert.ToInt16(retryCycle.Split('/')[0].Substring(1)))//Repeat infinity Or Repeat in Range
                        {
                            // The retry carries the same cycle string forward with repeated
                            // increased by one, and the items still to start. That count is the
                            // only thing that stops a limited cycle.
                            BackgroundJob.Schedule<TimerFunctions>("retry-timer", (a) => a.CheckTimerStartEvent(startEventGuid, retryCycle, repeated + 1, retryItems), TimeSpanConvert.ParseIso8601Duration(retryCycle.Split('/')[1]));
                        }
                    }
                }
            }

            return Task.CompletedTask;


        }

        /// <summary>
        /// Fires a timer attached to a task. flowStepId is the timer's own step, and the parent of
        /// that step is the task. If the step is missing or done, the timer removes itself.
        /// Otherwise, when cancelActivity is set, the system closes both the task and the timer
        /// step. In either case the timer's outgoing flows are run, and times decides whether
        /// another run is scheduled after timeCycle.
        /// </summary>
        [MyJobController]
        public Task ExecuteAttachTimer(Guid AttachTimerGuid,Guid flowStepId,bool cancelActivity,string timeCycle,int times,string retryCycle = "",int repeated = 0)
        {
       
            try
            {
                BPMN bpmn = new BPMN(context);
                var attachTimer = new xNotationService(context).GetById(AttachTimerGuid);
                if(attachTimer == null)
                {
                    // A deleted timer notation removes this job's timer, looked up by the current
                    // job id from MyJobController.
                    SetOrUpdateTimerFunctions.RemoveIfExistTimer(bpmn, MyJobController.JobId);
                    return Task.CompletedTask;
                }

                var flowStep = new xFlowStepService(context).GetById(flowStepId);

                
                // A missing or done step also removes the timer, which stops any later runs of a
                // repeating one.
                if(flowStep == null || flowStep.State == xFlowStepState.Done)
                {
                    SetOrUpdateTimerFunctions.RemoveIfExistTimer(bpmn, MyJobController.JobId);
                    
                    return Task.CompletedTask;
                }
                // For an interrupting timer, the parent task is closed as a System paraph with a
                // fixed note and the current UTC time. The timer step is closed too, and the
                // task's attached timers are removed.
                if (cancelActivity)
                {
                    var task = new xFlowStepService(context).Where(a => a.Id == (Guid)flowStep.xParentId).Include("xNotation").FirstOrDefault();
                    if(task == null)
                    {
                        // Without a parent step, the job returns before SaveChanges or commit.
                        return Task.CompletedTask;
                    }

                    task.ParaphType = velvoLix.Model.Module.Flow.ParaphType.System;
                    task.ParaphName = "System";
                    task.Paraph = "ارجاع خودکار سیستمی با توجه به پایان مهلت انجام کاربر این اقدام";
                    task.State = xFlowStepState.Done;
                    task.ParaphOn = DateTime.UtcNow;
                    new xFlowStepService(context).Update(task);


                    flowStep.State = xFlowStepState.Done;
                    flowStep.ParaphOn = DateTime.UtcNow;
                    new xFlowStepService(context).Update(flowStep);

                    bpmn.RemoveAttachTimers(task.Id);
                }

                // Runs each outgoing flow of the timer notation in the timer step's flow, whether
                // or not the task was cancelled.
                foreach (var targetRef in bpmn.GetNextFlowsById(attachTimer.xProcessVersionId,attachTimer.NotationId))
                {
                    bpmn.ExecuteTargetRefFlow(targetRef,flowStep.xFlowId,flowStepId,attachTimer.xProcessVersionId);
                }


                // times counts down by one per run. A value of 3 schedules runs with 2 and then 1,
                // and the run with 1 schedules nothing, so there are three runs in all. A value of
                // 0 or 1 runs once. A negative value keeps falling and never stops the cycle.
                if (times < 0 || times > 1)
                {
                    // The new job id is stored in the step's ParaphName. The retry counter starts
                    // again at 0 for the next scheduled run.
                    flowStep.ParaphName = BackgroundJob.Schedule<TimerFunctions>("timer", (a) => a.ExecuteAttachTimer(AttachTimerGuid,flowStepId,cancelActivity,timeCycle,times - 1, retryCycle, 0), TimeSpanConvert.ParseIso8601Duration(timeCycle));
                    new xFlowStepService(context).Update(flowStep);    

                }

                // Saves and commits the closed task, the work of the outgoing flows and the stored
                // job id together.
                context.SaveChanges();
                context.Database.CurrentTransaction?.Commit();



            }
            catch (Exception ex)
            {

                if (context.Database.CurrentTransaction?.GetDbTransaction()?.Connection != null)
                    context.Database.CurrentTransaction.Rollback();

                xLoger.Log(LogEventLevel.Error, xLogType.System, xResultType.Failed, $"Faild when ExecuteAttachTimer (AttachTimerGuid:{AttachTimerGuid}, flowStepId:{flowStepId})",
                    exception: ex, input: new { AttachTimerGuid = AttachTimerGuid,flowStepId = flowStepId });

                if (!retryCycle.IsNullOrEmpty())
                {
                    //R/P5Y2M28DT10H30M15S
                    if (retryCycle[0] == 'R')
                    {
                        if (retryCycle[1] == '/' || repeated < Convert.ToInt16(retryCycle.Split('/')[0].Substring(1)))//Repeat infinity Or Repeat in Range
                        {
                            // A retry passes the same times, so a failed run is repeated rather
                            // than counted as one of the timer's runs. repeated rises by one to
                            // bound the retries.
                            BackgroundJob.Schedule<TimerFunctions>("retry-timer", (a) => a.ExecuteAttachTimer(AttachTimerGuid,flowStepId,cancelActivity,timeCycle,times,retryCycle, repeated +1), TimeSpanConvert.ParseIso8601Duration(retryCycle.Split('/')[1]));
                        }

                    }
                }
            }

            return Task.CompletedTask;

        }

        /// <summary>
        /// Moves a flow past an intermediate timer when its job runs. The waiting step and the
        /// timer's process version go to DoneStepAndExcuteNexts, and the result is then saved and
        /// committed.
        /// </summary>
        [MyJobController]
        public Task ExecuteIntermediateTimer(Guid IntermediateTimerId, Guid flowStepId,string retryCycle = "",int repeated = 0)
        {
            BPMN bpmn = new BPMN(context);
            try
            {
                var IntermediateTimer = new xNotationService(context).GetById(IntermediateTimerId);
                // A step already closed (e.g. by a terminate end event) is not moved on again.
                if (IntermediateTimer == null || new xFlowStepService(context).GetById(flowStepId)?.State == xFlowStepState.Done)
                {
                    // Both cases remove the timer under the current job id and end without a
                    // retry.
                    SetOrUpdateTimerFunctions.RemoveIfExistTimer(bpmn, MyJobController.JobId);
                    return Task.CompletedTask;
                }

                // The process version comes from the timer notation, not from the step.
                bpmn.DoneStepAndExcuteNexts(flowStepId, IntermediateTimer.xProcessVersionId);

                context.SaveChanges();
                context.Database.CurrentTransaction?.Commit();

            
            }
            catch (Exception ex)
            {
                if (context.Database.CurrentTransaction?.GetDbTransaction()?.Connection != null)
                    context.Database.CurrentTransaction.Rollback();

                xLoger.Log(LogEventLevel.Error, xLogType.System, xResultType.Failed, $"Faild when ExecuteIntermediateTimer (IntermediateTimerId:{IntermediateTimerId})",
                    exception: ex, input: new { IntermediateTimerId = IntermediateTimerId });

                if (!retryCycle.IsNullOrEmpty())
                {

                    if (retryCycle[0] == 'R')
                    {
                        if (retryCycle[1] == '/' || repeated < Convert.ToInt16(retryCycle.Split('/')[0].Substring(1)))//Repeat infinity Or Repeat in Range
                        {
                            // A retry keeps the same timer and step ids. The next run checks again
                            // that the step is still open before acting.
                            BackgroundJob.Schedule<TimerFunctions>("retry-timer", (a) => a.ExecuteIntermediateTimer(IntermediateTimerId, flowStepId, retryCycle, repeated + 1), TimeSpanConvert.ParseIso8601Duration(retryCycle.Split('/')[1]));
                        }

                    }
                }
            }


            return Task.CompletedTask;

        }


    }
}
