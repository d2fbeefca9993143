using Microsoft.AspNetCore.Http;
using xBasic.Common;
using velvoLix;
using velvoLix.Basic;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Module.Form;

namespace xLogic.ServiceTools.Module.Form
{
    public static class xFormTool
    {
        /// <summary>
        /// Stores a snapshot of what was acted on a step as one xFlowStepDataHistory row.
        /// </summary>
        public static xResult InsertFlowStepData(Guid flowStepId, string json, xContext context)
        {
            return new xModelManager<xFlowStepDataHistory>(context).Insert(new xFlowStepDataHistory
            {
                xFlowStepId = flowStepId,
                Data = json,
            });
        }

        /// <summary>
        /// The act data of a step: the step, the form entry it acted on and the field values it set.
        /// The callers pass the flow's entry id as the last argument.
        /// </summary>
        public static object GetSystemActData(xFlowStep step, xContext context, HttpContext? httpContext = null, List<xField>? outMyAccessList = null, Guid? entryId = null)
        {
            return new
            {
                step.Id,
                step.xFlowId,
                step.xNotationId,
                step.State,
                step.ParaphName,
                EntryId = entryId,
                Fields = (outMyAccessList ?? new List<xField>()).GroupBy(a => a.Name).ToDictionary(a => a.Key, a => a.Last().Value?.ToString()),
            };
        }
    }
}
