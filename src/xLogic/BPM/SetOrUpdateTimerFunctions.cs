/*
 * Reads the timer settings of a BPMN notation (time date, duration, cycle and a RetryCycle
 * extension property) and turns them into Hangfire jobs on the "timer" queue that call
 * TimerFunctions. Start timers become recurring jobs keyed by the notation id. Attached timers
 * become immediate, delayed or recurring jobs, and intermediate timers become immediate or delayed
 * jobs. For attached and intermediate timers, a time date is checked first, then a duration, then
 * a cycle, and the first non-empty one decides the job. The returned id is what RemoveIfExistTimer
 * takes later to cancel either kind of job.
 */
using Hangfire;
using Microsoft.IdentityModel.Tokens;
using xBasic.Convert;
using velvoLix.Model.Module.Flow;

namespace xLogic.BPM;

public static class SetOrUpdateTimerFunctions
{
    public static void AddOrUpdateTimerStartChecker(this BPMN bpmn,Guid startNotationId)
    {
        var TimeCycle = bpmn.GetTimeCycle(startNotationId);
        // A missing or empty cycle falls back to a six-field cron (seconds first) that fires once
        // a day at midnight.
        TimeCycle = (TimeCycle == null || TimeCycle.IsNullOrEmpty()) ? "0 0 0 * * *" : TimeCycle;

        var RetryCycle = bpmn.GetExtensionProperty(startNotationId, null, "RetryCycle");
        // The recurring id is the notation id, so calling this again for the same start event
        // replaces its schedule instead of adding a second job.
        RecurringJob.AddOrUpdate<TimerFunctions>(startNotationId.ToString(), a =>
           a.CheckTimerStartEvent(startNotationId, RetryCycle, 0, null), TimeCycle, queue: "timer");
    }

    public static string AddOrUpdateAttachTimer(this BPMN bpmn, Guid AttachTimerId, Guid flowStepId)
    {
        // Anything other than the exact text "false", including a missing value, makes the timer
        // cancelling.
        var cancelActivity = bpmn.ValueOfParam(AttachTimerId, "cancelActivity") != "false" ? true : false;
        var flowId = bpmn.GetFlowIdFromFlowStepId(flowStepId);

        var RetryCycle = bpmn.GetExtensionProperty(AttachTimerId, flowId, "RetryCycle").Trim();

        var TimeDate = bpmn.GetTimeDate(AttachTimerId, flowId)?.Trim() ?? "";
        var JobId = "";
        if (TimeDate != "")
        {
            // A date at or before now is enqueued at once; a later date is scheduled with the
            // remaining gap as the delay.
            var datetime = DateTime.Parse(TimeDate).ToUniversalTime();
            if (datetime <= DateTime.UtcNow)
            {
                //execute now
                JobId = BackgroundJob.Enqueue<TimerFunctions>("timer", a =>
                    a.ExecuteAttachTimer(AttachTimerId, flowStepId, cancelActivity, "", 1, RetryCycle, 0));
                
                return JobId;
            }

            //execute in time
            JobId = BackgroundJob.Schedule<TimerFunctions>("timer", a =>
                a.ExecuteAttachTimer(AttachTimerId, flowStepId, cancelActivity, "", 1, RetryCycle, 0),
                datetime - DateTime.UtcNow);

            return JobId;
        }

        var TimeDuration = bpmn.GetTimeDuration(AttachTimerId, flowId)?.Trim() ?? "";
        if (TimeDuration != "")
        {
            JobId = BackgroundJob.Schedule<TimerFunctions>("timer", a =>
                a.ExecuteAttachTimer(AttachTimerId, flowStepId, cancelActivity, "", 1, RetryCycle, 0),
            TimeSpanConvert.ParseIso8601Duration(TimeDuration));

            return JobId;
        }

        var TimeCycle = bpmn.GetTimeCycle(AttachTimerId, flowId)?.Trim() ?? "";
        if (TimeCycle != "")
        {
            // A leading 'R' is an ISO 8601 repetition: "R/PT5M" schedules after five minutes with
            // count -1, and "R3/PT10M" strips to "3", so count 3 and interval "PT10M".
            if (TimeCycle[0] == 'R')
            {
                if (TimeCycle[1] == '/')
                {
                    TimeCycle = TimeCycle.Replace("R/", "");

                    JobId = BackgroundJob.Schedule<TimerFunctions>("timer", a =>
                        a.ExecuteAttachTimer(AttachTimerId, flowStepId, cancelActivity, TimeCycle, -1, RetryCycle, 0),
                    TimeSpanConvert.ParseIso8601Duration(TimeCycle));
                }
                else
                {
                    var times = Convert.ToInt16(TimeCycle.Replace("R","").Split('/')[0]);

                    TimeCycle = TimeCycle.Replace($"R{times}/", "");

                    JobId = BackgroundJob.Schedule<TimerFunctions>("timer", a =>
                        a.ExecuteAttachTimer(AttachTimerId, flowStepId, cancelActivity, TimeCycle, times, RetryCycle,0),
                    TimeSpanConvert.ParseIso8601Duration(TimeCycle));
                }
            }
            else
            {
                //execute every time
                RecurringJob.AddOrUpdate<TimerFunctions>(flowStepId.ToString(), a =>
                    a.ExecuteAttachTimer(AttachTimerId, flowStepId, cancelActivity, "", 0, RetryCycle, 0)
                , TimeCycle, queue: "timer");

                // The flow step id is returned because that is the recurring job's key, not a
                // background job id.
                JobId = flowStepId.ToString();
            }
        }

        // Stays empty when the timer has no date, duration or cycle, so no job exists.
        return JobId;
    }

    public static string AddOrUpdateIntermediateTimer(this BPMN bpmn, Guid IntermediateTimerId, xFlowStep flowStep)
    {
        var RetryCycle = bpmn.GetExtensionProperty(IntermediateTimerId, flowStep.xFlowId, "RetryCycle");
        var TimeDate = bpmn.GetTimeDate(IntermediateTimerId, flowStep.xFlowId)?.Trim() ?? "";
        if (TimeDate != "")
        {
            var datetime = DateTime.Parse(TimeDate).ToUniversalTime();
            if (datetime <= DateTime.UtcNow)
            {
                //execute now
                return BackgroundJob.Enqueue<TimerFunctions>("timer", a =>
                a.ExecuteIntermediateTimer(IntermediateTimerId,flowStep.Id, RetryCycle, 0));
            }

            //execute in time
            return BackgroundJob.Schedule<TimerFunctions>("timer", a =>
               a.ExecuteIntermediateTimer(IntermediateTimerId,flowStep.Id, RetryCycle, 0), datetime - DateTime.UtcNow);
        }

        var TimeDuration = bpmn.GetTimeDuration(IntermediateTimerId, flowStep.xFlowId)?.Trim() ?? "";
        if (TimeDuration != "")
        {
            return BackgroundJob.Schedule<TimerFunctions>("timer", a =>
                a.ExecuteIntermediateTimer(IntermediateTimerId,flowStep.Id, RetryCycle, 0),
                TimeSpanConvert.ParseIso8601Duration(TimeDuration));
        }

        // With neither date nor duration the timer runs at once.
        return BackgroundJob.Enqueue<TimerFunctions>("timer", a =>
                a.ExecuteIntermediateTimer(IntermediateTimerId,flowStep.Id, RetryCycle, 0));
    }

    public static void RemoveIfExistTimer(this BPMN bpmn, string JobId)
    {
        // Both removals run because the caller does not say whether the id names a recurring job
        // or a one-off job.
        RecurringJob.RemoveIfExists(JobId);
        BackgroundJob.Delete(JobId);
    }
}
