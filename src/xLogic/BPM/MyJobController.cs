using Hangfire.Client;
using Hangfire.Common;
using Hangfire.Server;
using Hangfire.States;
using Hangfire.Storage;

namespace xLogic.BPM;

public class MyJobController : JobFilterAttribute, IClientFilter, IServerFilter, IElectStateFilter, IApplyStateFilter
{
    /// <summary>
    /// Each worker thread keeps its own copy, so concurrent jobs on different threads never see
    /// each other's id.
    /// </summary>
    [ThreadStatic]
    private static string? _jobId;
    public static string? JobId
    {
        get { return _jobId; }
        set { _jobId = value; }
    }

    public void OnCreated(CreatedContext context)
    {

    }

    public void OnCreating(CreatingContext context)
    {

    }

    public void OnPerformed(PerformedContext context)
    {

    }

    /// <summary>
    /// Runs on the worker thread just before the job body, so job code can read JobId: the id of
    /// the recurring job that made this run, else this job's own. The value stays set after the
    /// job ends until the next job on that thread.
    /// </summary>
    public void OnPerforming(PerformingContext filterContext)
    {
        _jobId = filterContext.GetJobParameter<string>("RecurringJobId") ?? filterContext.BackgroundJob.Id;
    }

    public void OnStateApplied(ApplyStateContext context, IWriteOnlyTransaction transaction)
    {

    }

    public void OnStateElection(ElectStateContext context)
    {

    }

    public void OnStateUnapplied(ApplyStateContext context, IWriteOnlyTransaction transaction)
    {

    }
}
