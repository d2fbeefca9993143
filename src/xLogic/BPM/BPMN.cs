/*
 * Runs BPMN process models that are stored as notation rows, with parameter rows under each
 * notation. Instance and CallMessage create a flow, optionally with a dynamic form entry. Execute
 * inserts a flow step for each element it reaches and follows sequence flows through
 * ExecuteTargetRefFlow, ExecuteGateway and ExecuteNextsOfFlowStep until every branch waits on a
 * user task, a service task, a timer or a gateway join. Most text values, such as conditions,
 * assignees, titles and extension properties, go through UseParser, which fills flow placeholders
 * before handing off to xParser. All work shares one xContext, and the flow-step states NotSeen,
 * Doing and Done are what joins, timers and flow completion count on.
 */
using Hangfire;
using Kavenegar;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Primitives;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Serilog.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using xBasic.Collection;
using xBasic.Common;
using xBasic.Convert;
using xBasic.Date;
using xBasic.Interface;
using xBasic.Tools;
using velvoLix;
using velvoLix.Basic;
using velvoLix.Model.Basic;
using velvoLix.Model.Cartable;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Module.Form;
using velvoLix.Model.Module.Process;
using velvoLix.Model.Security;
using velvoLix.Service.Cartable;
using velvoLix.Service.Infrastructure.Group;
using velvoLix.Service.Module.Flow;
using velvoLix.Service.Module.Form;
using velvoLix.Service.Module.Proccess;
using xLogic.Parser;
using xLogic.ServiceTools.Module.Form;
using xLogic.Session;
using static System.Net.Mime.MediaTypeNames;

#pragma warning disable CS8601, CS8602, CS8603, CS8604

namespace xLogic.BPM
{
    /// <summary>
    /// Interprets one process version at a time. Every service is built on the shared context, so
    /// inserts and updates made during one recursive Execute chain share a single change tracker.
    /// Only CallMessage calls SaveChanges itself.
    /// </summary>
    public class BPMN : IBPM
    {
        /// <summary>
        /// Every xService created in this class wraps this context. CallMessage's explicit
        /// SaveChanges is the only point where this class commits on its own.
        /// </summary>
        protected readonly xContext context;
        /// <summary>
        /// Null when the one-argument constructor is used. It is passed unchanged to the parser,
        /// the session cover lookup and the form tools.
        /// </summary>
        protected readonly HttpContext httpContext;
        protected readonly IDateConvertor convertor;
        public BPMN(xContext _context) : this(_context, null)
        {
        }
        public BPMN(xContext _context, HttpContext _httpContext)
        {
            context = _context;
            // Each engine gets its own Shamsi date convertor, which UseParser hands to xParser for
            // every expression it processes.
            convertor = new ShamsiDateConvertor();
            httpContext = _httpContext;
        }

        /// <summary>
        /// Builds one button per outgoing sequence flow of the notation. Type, Icon and Color are
        /// read with no flow id, so flow placeholders are not filled. The list is sorted by the
        /// type string, so a flow with no Type ("") sorts before "Accept".
        /// </summary>
        public IEnumerable<object> GetButtonsOfNotation(xNotation notation) =>
            GetNextFlows(notation)
                .Select(a =>
                {
                    // The three extension properties of the sequence flow decide the button's
                    // look. The condition text is passed along raw, without being parsed.
                    var type = GetExtensionProperty(a.Id, null, "Type");
                    var icon = GetExtensionProperty(a.Id, null, "Icon");
                    var color = GetExtensionProperty(a.Id, null, "Color");
                    // The four known types fix both colour and icon whatever Color and Icon say.
                    // For example, type "Reject" gives red with the cross icon. Any other type
                    // uses Color and Icon, falling back to black and the information icon when
                    // they are empty.
                    return new { title = a.NotationName, conditon = GetConditionOfSequenceFlow(a), type = type, color = type == "Accept" ? "green" : (type == "Reject" ? "red" : (type == "Return" ? "blue" : (type == "Refer" ? "y" : color == "" ? "black" : color))), icon = type == "Accept" ? "ki-outline fs-4 ki-check-square" : (type == "Reject" ? "ki-outline ki-cross-square" : (type == "Return" ? "ki-outline ki-arrow-circle-right" : (type == "Refer" ? "ki-outline ki-arrow-up-down" : icon == "" ? "ki-outline ki-information-5" : icon))) };
                })
                .OrderBy(a => a.type);
        /// <summary>
        /// The user task's formKey parameter is run through the parser with the flow's context, so
        /// it can hold {thisflow.*} placeholders.
        /// </summary>
        public string GetTabOfUserTask(Guid nid, Guid? flowId) => UseParser(ValueOfParam(nid, "formKey"), flowId);
        /// <summary>
        /// Returns Defaults.Guid instead of throwing when no step has this id.
        /// </summary>
        public Guid GetFlowIdFromFlowStepId(Guid flowStepId) => new xFlowStepService(context).GetById(flowStepId)?.xFlowId ?? Defaults.Guid;
        /// <summary>
        /// Expands the engine's own placeholders and then passes the text to xParser. A flow id
        /// adds flow and form-entry context. Without one, only the plain parser runs.
        /// </summary>
        public string UseParser(string input, Guid? flowId = null)
        {
            // Without a flow, {thisflow.*}, {initiator} and {lastUserTask.CoverId} are left in the
            // text for xParser to see as they are.
            if (!flowId.HasValue)
                return xParser.ProcessInput(input, context, convertor, httpContext);
            // The flow is loaded with its process version and process, because the title
            // placeholder below needs the process. The flow is dereferenced without a null check,
            // so the id must exist.
            var flow = new xFlowService(context)
                .Where(a => a.Id == flowId)
                .Include("xProcessVersion.xProcess")
                .FirstOrDefault();
            // The extra query runs only when the placeholder is present. It takes the cover of the
            // Done user-task step with the latest ParaphOn in this flow, or an empty string when
            // there is none.
            if (input.Contains("{lastUserTask.CoverId}"))
                input = input.Replace("{lastUserTask.CoverId}", new xFlowStepService(context)
                    .Where(a => a.xNotation.NotationType == xNotaionType.userTask && a.xFlowId == flowId && a.State == xFlowStepState.Done)
                    .OrderByDescending(a => a.ParaphOn)
                    .FirstOrDefault()?.xCoverId.ToString() ?? "");
            // A null EntryId or xCoverId becomes an empty string here, because ToString on an
            // empty nullable Guid returns "".
            input = input.Replace("{thisflow.TrackingCode}", flow.TrackingCode).Replace("{thisflow.Process.Title}", flow.xProcessVersion.xProcess.Title.ToString()).Replace("{thisflow.EntryId}", flow.EntryId.ToString()).Replace("{thisflow.Id}", flow.Id.ToString()).Replace("{initiator}", flow.xCoverId.ToString());
            // Passing the version's form id and the flow's entry id lets xParser resolve
            // form-field references against this flow's record.
            return xParser.ProcessInput(input, flow.xProcessVersion.xFormId, flow.EntryId, context, convertor, httpContext);
        }

        /// <summary>
        /// Creates a flow in three steps: the form entry when a form id is given, then the flow
        /// row, then its title and details. It returns the new flow id in Data. Inside this method
        /// the context parameter hides the field, but updateTitleOfFlow still works on the field.
        /// </summary>
        public xResult Instance(xContext context, Guid? fid, Guid pvid, Guid? cid, string EstimatedTime, List<xField> fields, bool isDraft = false)
        {
            xResult result;
            Guid? EntryId = null;
            // With no form id, no entry is created and the flow's EntryId stays null. UpdateForm
            // and CallMessage later read EntryId.Value and rely on it being set.
            if (fid.HasValue)
            {
                result = xDynamicFormService.Insert(context, new xFormService(context).First(a => a.Id == fid), fields, isDraft, false);
                if (!result.IsSucced)
                    return result;
                // On success the dynamic form insert returns the new entry's id in Data.
                EntryId = (Guid)result.Data;
            }

            // EstimatedTime is parsed by TimeSpanConvert as an ISO 8601 duration and added to the
            // current UTC time. An empty string leaves the deadline null.
            var flow = new xFlow
            {
                xCoverId = cid,
                State = isDraft ? xFlowState.Draft : xFlowState.Running,
                xProcessVersionId = pvid,
                EntryId = EntryId,
                EstimatedTime = !EstimatedTime.IsNullOrEmpty() ? DateTime.UtcNow + TimeSpanConvert.ParseIso8601Duration(EstimatedTime) : null,
            };
            result = new xFlowService(context).Insert(flow);
            if (!result.IsSucced)
                return result;
            // The title and details are worked out only after the flow row is inserted, so the
            // flow id handed to the parser refers to an existing flow.
            result = updateTitleOfFlow(flow);
            if (!result.IsSucced)
                return result;
            // Callers such as CallMessage cast Data straight to Guid.
            return new xResult(true, HttpStatusCode.OK, "", flow.Id);
        }
        /// <summary>
        /// Inserts a step for a notation. Assignee must be Guid text, or new Guid throws.
        /// CandidateGroups is matched as one exact group name, and an unknown name leaves xGroupId
        /// null. Both defaults mean "nobody".
        /// </summary>
        public xResult InsertStep(Guid flowId, Guid notationId, Guid? parentId = null, xFlowStepState state = xFlowStepState.NotSeen, string Assignee = "", string CandidateGroups = "")
        {
            // Each step's own deadline comes from the EstimatedTime extension property of its
            // notation, parsed with this flow's context.
            var EstimatedTime = GetExtensionProperty(notationId, flowId, "EstimatedTime");
            // The timestamps follow the initial state. NotSeen leaves ReadOn null. Doing and Done
            // set ReadOn to now. Only Done also sets ParaphOn.
            var step = new xFlowStep
            {
                xParentId = parentId,
                State = state,
                xCoverId = !Assignee.IsNullOrEmpty() ? new Guid(Assignee) : null,
                xGroupId = !CandidateGroups.IsNullOrEmpty() ? new xGroupService(context).FirstOrDefault(a => a.Name == CandidateGroups)?.Id : null,
                xFlowId = flowId,
                xNotationId = notationId,
                GetOn = DateTime.UtcNow,
                EstimatedTime = !EstimatedTime.IsNullOrEmpty() ? DateTime.UtcNow + TimeSpanConvert.ParseIso8601Duration(EstimatedTime) : null,
                ReadOn = state == xFlowStepState.NotSeen ? (DateTime?)null : DateTime.UtcNow,
                ParaphOn = state == xFlowStepState.Done ? DateTime.UtcNow : (DateTime?)null,
            };
            var result = new xFlowStepService(context).Insert(step);
            if (!result.IsSucced)
                return result;
            // The inserted step entity is returned in Data, and Execute and CallMessage cast it to
            // xFlowStep.
            return new xResult(true, HttpStatusCode.OK, "", step);
        }
        /// <summary>
        /// Marks the step Done, cancels the timers attached to it and continues from it. The step
        /// must exist, or this throws.
        /// </summary>
        public xResult DoneStepAndExcuteNexts(Guid flowStepId, Guid pvid)
        {
            // The step is loaded with its notation and flow, because ExecuteNextsOfFlowStep uses
            // the notation id, flow id and ParaphName of this entity.
            var flowStep = new xFlowStepService(context)
                .Where(a => a.Id == flowStepId)
                .Include("xNotation")
                .Include("xFlow")
                .FirstOrDefault();
            flowStep.State = xFlowStepState.Done;
            flowStep.ParaphOn = DateTime.UtcNow;
            var result = new xFlowStepService(context).Update(flowStep);
            if (!result.IsSucced)
                return result;
            // The timer boundary steps hanging off this step are closed before the flow moves on,
            // so they do not stay open as tokens once the task is done.
            RemoveAttachTimers(flowStepId);
            return ExecuteNextsOfFlowStep(flowStep, pvid);
        }
        /// <summary>
        /// Finds the child steps of the given step whose notation is a boundary event with a timer
        /// definition. Each one's ParaphName holds the timer key that Execute stored when it
        /// attached the timer, and that key is handed to RemoveIfExistTimer.
        /// </summary>
        public void RemoveAttachTimers(Guid flowStepId)
        {
            foreach (var item in new xFlowStepService(context)
                .Where(a => a.xParentId == flowStepId && a.xNotation.NotationType == xNotaionType.boundaryEvent && a.xNotation.xChildren.Any(a => a.NotationType == xNotaionType.timerEventDefinition))
                .ToList())
            {
                SetOrUpdateTimerFunctions.RemoveIfExistTimer(this, item.ParaphName);
                // The timer is removed for every matching child, but only the children not yet
                // Done are updated, getting a paraph time of now.
                if (item.State != xFlowStepState.Done)
                {
                    item.State = xFlowStepState.Done;
                    item.ParaphOn = DateTime.UtcNow;
                    new xFlowStepService(context).Update(item);
                }
            }
        }
        /// <summary>
        /// Returns "" for a null notation id or a missing key. The key is matched exactly,
        /// including case.
        /// </summary>
        public string ValueOfParam(Guid? notationId, string Key)
        {
            if (!notationId.HasValue)
                return "";
            return new xNotationParamService(context).FirstOrDefault(a => a.xNotationId == notationId && a.Key == Key)?.Value ?? "";
        }
        /// <summary>
        /// A sequence flow without a conditionExpression child gives "". ExecuteGateway skips such
        /// flows when it checks conditions, and ExecuteNextsOfFlowStep only matches them against an
        /// empty ParaphName.
        /// </summary>
        public string GetConditionOfSequenceFlow(xNotation sequenceFlow) => new xNotationService(context).FirstOrDefault(a => a.xParentId == sequenceFlow.Id && a.NotationType == xNotaionType.conditionExpression)?.NotationValue ?? "";
        /// <summary>
        /// Start events of the version that carry a timer definition. Start skips these when
        /// picking the plain start event.
        /// </summary>
        public List<xNotation> GetTimerStartEvents(Guid pvid) => new xNotationService(context).Where(a => a.xProcessVersionId == pvid && a.NotationType == xNotaionType.startEvent && a.xChildren.Any(a => a.NotationType == xNotaionType.timerEventDefinition)).ToList();
        /// <summary>
        /// The timeDate value sits one level below a child of the event, so it is found through
        /// xParent.xParentId. A missing value gives an empty input to the parser.
        /// </summary>
        public string GetTimeDate(Guid nid, Guid flowId) => UseParser(new xNotationService(context).FirstOrDefault(a => a.xParent.xParentId == nid && a.NotationType == xNotaionType.timeDate)?.NotationValue ?? "", flowId);
        public string GetTimeDuration(Guid nid, Guid flowId) => UseParser(new xNotationService(context).FirstOrDefault(a => a.xParent.xParentId == nid && a.NotationType == xNotaionType.timeDuration)?.NotationValue ?? "", flowId);
        /// <summary>
        /// The flow id is optional here, unlike timeDate and timeDuration, so a cycle can be read
        /// for a timer start event before any flow exists.
        /// </summary>
        public string GetTimeCycle(Guid nid, Guid? flowId = null) => UseParser(new xNotationService(context).FirstOrDefault(a => a.xParent.xParentId == nid && a.NotationType == xNotaionType.timeCycle)?.NotationValue ?? "", flowId);

        /// <summary>
        /// Takes the outgoing flows of a gateway. With multiRun false, the first flow whose
        /// condition holds wins. With multiRun true and conditions checked, every flow whose
        /// condition holds is taken. With checkCondition false, every outgoing flow is taken. The
        /// last non-empty redirect link is kept.
        /// </summary>
        public xResult ExecuteGateway(xNotation notation, Guid flowId, Guid parentId, Guid pvid, bool multiRun, bool checkCondition = true)
        {
            var executeResult = new BPMNExecuteResult { RedirectLink = "" };
            var nexts = GetNextFlows(notation);
            // A gateway with no outgoing sequence flow is treated as a broken model and throws.
            if (nexts.Count == 0)
                throw new Exception("Gateway must atlast one outgoing sequenceFlow");
            // A single outgoing flow is followed without evaluating its condition at all.
            if (nexts.Count == 1)
                return ExecuteTargetRefFlow(nexts[0], flowId, parentId, pvid);
            var flowStep = new xFlowStepService(context).Where(a => a.Id == parentId).Include("xParent.xNotation").Include("xFlow").FirstOrDefault();
            var hasNoCondition = true;
            // The ExcutionOrder values are compared as strings. Flows without the property ("")
            // come first, and "10" sorts before "2".
            foreach (var item in nexts.OrderBy(a => GetExtensionProperty(a.Id, flowId, "ExcutionOrder")))
            {
                var condition = GetConditionOfSequenceFlow(item);
                // When conditions are checked, a flow with no condition can only be reached as the
                // gateway's default.
                if (condition == "" && checkCondition)
                    continue;
                // A condition holds only when the parser output equals "true", ignoring case. Any
                // other output, including an error text, counts as false.
                if (UseParser(condition, flowId).ToLower() == "true" || !checkCondition)
                {
                    var result = ExecuteTargetRefFlow(item, flowId, parentId, pvid);
                    if (!result.IsSucced)
                        return result;
                    hasNoCondition = false;
                    // In exclusive mode the first matching branch's result is returned at once, so
                    // later flows are never evaluated.
                    if (!multiRun)
                        return result;
                    // Keeps the redirect link of the latest branch that produced one, so one
                    // user-facing redirect survives several branches.
                    if (!((BPMNExecuteResult)result.Data)?.RedirectLink.IsNullOrEmpty() ?? false)
                        executeResult = (BPMNExecuteResult)result.Data;
                }
            }
            // Reached only when conditions are checked and none held. The gateway's "default"
            // parameter names a sequence flow, and if it is missing or resolves to nothing, this
            // throws.
            if (hasNoCondition)
            {
                var target = FindById(pvid, ValueOfParam(notation.Id, "default"));
                if (target == null)
                    throw new Exception("Gateway not support standard BPMN");
                return ExecuteTargetRefFlow(target, flowId, parentId, pvid);
            }
            return new xResult(true, HttpStatusCode.OK, "", executeResult);
        }
        /// <summary>
        /// The flow is still running while any step in it is not Done. This includes NotSeen user
        /// tasks and Doing timers, service tasks and gateway join steps.
        /// </summary>
        public bool FlowHasToken(Guid flowId) => new xFlowStepService(context).Any(a => a.xFlowId == flowId && a.State != xFlowStepState.Done);
        /// <summary>
        /// Direct children of one type only, with no deeper search.
        /// </summary>
        public List<xNotation> GetChilds(xNotation parent, xNotaionType Type) => new xNotationService(context).Where(a => a.xParentId == parent.Id && a.NotationType == Type).ToList();
        public List<xNotation> GetChilds(xNotation parent) => new xNotationService(context).Where(a => a.xParentId == parent.Id).ToList();

        /// <summary>
        /// HistoryAccess "None" denies and "All" allows. An empty value allows only user tasks and
        /// start events. Otherwise each comma entry is tested: "self" against the step's cover
        /// person, "initiator" against initiatorPeopleId, and anything else as a lowercase group
        /// name. Entries are not trimmed, so "self, initiator" would not match " initiator".
        /// </summary>
        public bool HAHistory(xFlowStep Step, Guid? initiatorPeopleId, Guid UserGUID, HashSet<string> groupsName)
        {

            var historyAccess = GetExtensionProperty(Step.xNotationId, Step.xFlowId, "HistoryAccess");
            if (historyAccess == "None")
                return false;
            // Example: HistoryAccess "self,managers" on a service task is true when the step's
            // cover person is the user or the user's group set contains "managers". Step.xCover
            // must be loaded for "self" to match.
            return
                historyAccess == "All"
                ||
                (
                    (Step.xNotation.NotationType == xNotaionType.userTask || Step.xNotation.NotationType == xNotaionType.startEvent || historyAccess != "")
                    &&
                    (((Step.xNotation.NotationType == xNotaionType.userTask || Step.xNotation.NotationType == xNotaionType.startEvent) && historyAccess == "")
                    || historyAccess.Split(',').Any(a =>
                        (a.ToLower() == "self" && (Step.xCover?.xPeopleId ?? Guid.Empty) == UserGUID)
                        || (a.ToLower() == "initiator" && (initiatorPeopleId ?? Guid.Empty) == UserGUID)
                        || groupsName.Contains(a.ToLower()))
                    )
                );
        }

        /// <summary>
        /// Unlike HAHistory, an empty ProfileAccess allows every notation type, and "all" may
        /// appear as any entry in the list.
        /// </summary>
        public bool HAProfile(xFlowStep Step, Guid? initiatorPeopleId, Guid UserGUID, HashSet<string> groupsName)
        {
            var ProfileAccess = GetExtensionProperty(Step.xNotationId, Step.xFlowId, "ProfileAccess");
            if (ProfileAccess.IsNullOrEmpty())
                return true;
            if (ProfileAccess.Split(',').Any(a => a.ToLower() == "none"))
                return false;
            // An empty ProfileAccess allows access, and any "none" entry denies it. Otherwise, as
            // for HistoryAccess, "self" matches the step's assignee person, "initiator" the flow's
            // initiator, and any other entry is looked up as a lowercase group name.
            return ProfileAccess.Split(',').Any(a => (a.ToLower() == "all") || ((a.ToLower() == "self" && (Step.xCover?.xPeopleId ?? Guid.Empty) == UserGUID) || (a.ToLower() == "initiator" && (initiatorPeopleId ?? Guid.Empty) == UserGUID) || groupsName.Contains(a.ToLower())));
        }
        /// <summary>
        /// Same rule as the step overload. The assignee's person id is passed in directly, so no
        /// step entity or loaded cover is needed.
        /// </summary>
        public bool HAProfile(Guid xNotationId, Guid xFlowId, Guid? StepPeopleId, Guid? initiatorPeopleId, Guid UserGUID, HashSet<string> groupsName)
        {
            var ProfileAccess = GetExtensionProperty(xNotationId, xFlowId, "ProfileAccess");
            if (ProfileAccess.IsNullOrEmpty())
                return true;
            if (ProfileAccess.Split(',').Any(a => a.ToLower() == "none"))
                return false;
            return ProfileAccess.Split(',').Any(a => (a.ToLower() == "all") || ((a.ToLower() == "self" && (StepPeopleId ?? Guid.Empty) == UserGUID) || (a.ToLower() == "initiator" && (initiatorPeopleId ?? Guid.Empty) == UserGUID) || groupsName.Contains(a.ToLower())));
        }

        /// <summary>
        /// An extension property is a property notation three levels below the element, matched by
        /// name ignoring case. Its "value" parameter is parsed with the flow's context. A missing
        /// property gives an empty input to the parser, and callers treat an empty result as "not
        /// set".
        /// </summary>
        public string GetExtensionProperty(Guid nid, Guid? flowId, string name) => UseParser(ValueOfParam(new xNotationService(context).FirstOrDefault(a => a.NotationType == xNotaionType.property && a.xParent.xParent.xParentId == nid && a.NotationName.ToLower() == name.ToLower())?.Id, "value"), flowId);
        /// <summary>
        /// Writes lowercase-keyed values into the flow's form entry. Keys must already be
        /// lowercase, since they are matched against lowercased field names, and keys with no
        /// matching field are ignored. A version without a form returns success and changes
        /// nothing.
        /// </summary>
        public xResult UpdateForm(Guid flowStepId, Dictionary<string, string> fields)
        {
            var flowStep = new xFlowStepService(context)
                .Where(a => a.Id == flowStepId)
                .Include("xFlow")
                .Include("xNotation.xProcessVersion.xForm")
                .FirstOrDefault();
            if (flowStep.xNotation.xProcessVersion.xFormId != null)
            {
                // Only fields of this version's form are loaded, and each gets its value from the
                // dictionary before anything is written.
                var Fields = new xFieldService(context).Where(a => fields.Keys.Contains(a.Name.ToLower()) && a.xFormId == flowStep.xNotation.xProcessVersion.xFormId).ToList();
                foreach (var item in Fields)
                    item.Value = fields[item.Name.ToLower()];
                // A snapshot of the step's act data is stored first. If that fails, the form entry
                // is not updated. The entry update then needs the flow's EntryId to be set.
                var res = xFormTool.InsertFlowStepData(flowStepId, System.Text.Json.JsonSerializer.Serialize(xFormTool.GetSystemActData(flowStep, context, httpContext, Fields, flowStep.xFlow.EntryId)), context);
                if (!res.IsSucced)
                    return res;
                return xDynamicFormService.Update(context, flowStep.xNotation.xProcessVersion.xForm, Fields, flowStep.xFlow.EntryId.Value);
            }
            return new xResult(Defaults.xCompeletedSucceed);
        }
        /// <summary>
        /// Reads the inputParameter notations three levels below the element and parses each value
        /// with the step's flow context. Duplicate parameter names make ToDictionary throw, and a
        /// null name becomes the key "".
        /// </summary>
        public Dictionary<string, string> GetInputs(Guid flowStepId, Guid nid)
        {
            var parameters = new xNotationService(context).Where(a => a.NotationType == xNotaionType.inputParameter && a.xParent.xParent.xParentId == nid).ToList().ToDictionary(a => a.NotationName ?? "", a => a.NotationValue ?? "");
            Dictionary<string, string> inputs = new Dictionary<string, string>();
            foreach (var item in parameters)
                inputs.Add(item.Key, UseParser(item.Value, new xFlowStepService(context).GetById(flowStepId).xFlowId));
            return inputs;
        }

        /// <summary>
        /// Replaces, in place, every string value that starts with { or [ after trimming and parses
        /// as JSON. For example {"a":"{\"b\":1}"} becomes {"a":{"b":1}}, so the path a.b can reach
        /// inside text that held JSON.
        /// </summary>
        static void ExpandJsonStringsInPlace(JToken token)
        {
            if (token == null) return;

            // Handle JSON string that might contain JSON
            if (token is JValue value && value.Type == JTokenType.String)
            {
                var str = value.Value<string>()?.Trim();
                if (!string.IsNullOrEmpty(str) && (str[0] == '{' || str[0] == '['))
                {
                    try
                    {
                        var parsed = JToken.Parse(str);
                        value.Replace(parsed);        // replace in place
                        ExpandJsonStringsInPlace(parsed); // recurse into parsed subtree
                    }
                    catch { /* not valid JSON – ignore */ }
                    // A string token has no children, so the walk stops here whether or not the
                    // parse succeeded.
                    return;
                }
            }

            // Walk children (safe snapshot because we may replace nodes)
            if (token is JContainer container)
            {
                // Replace changes the container's child list, so the children are copied first to
                // avoid changing the collection while enumerating it.
                var snapshot = new List<JToken>();
                foreach (var child in container.Children()) // iterate nodes
                    snapshot.Add(child);

                foreach (var child in snapshot)
                    ExpandJsonStringsInPlace(child);
            }
        }

        /// <summary>
        /// Turns a dotted path into a JSONPath. "" gives "$", "a.b" gives "$.a.b", "[0].x" gives
        /// "$[0].x", and "$.a" stays as it is.
        /// </summary>
        static string NormalizeJsonPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return "$";
            path = path.Trim();
            if (path.StartsWith("$")) return path;
            if (path.StartsWith("[")) return "$" + path;  // e.g. ["x"].y
            return "$." + path;
        }
        /// <summary>
        /// Mutates root before querying, so later calls on the same token see the expanded tree.
        /// All matches are joined with commas, and no match gives "".
        /// </summary>
        static string GetToken(JToken root, string path)
        {
            // expand embedded JSON strings once
            ExpandJsonStringsInPlace(root);

            var normalized = NormalizeJsonPath(path);
            return string.Join(',', root.SelectTokens(normalized).Select(t => t.ToString()));
        }
        /// <summary>
        /// Fills the output-parameter templates of the element from a service's outputs and writes
        /// them into the form through UpdateForm. Example: outputs {"result":"{\"id\":5}"} with the
        /// template "${result.id}" gives "5" after the embedded JSON is expanded.
        /// </summary>
        public xResult SetOutputs(Guid flowStepId, Guid nid, Dictionary<string, string> serviceOutputs)
        {
            var outputsToken = JToken.Parse(JsonConvert.SerializeObject(serviceOutputs));
            var parameters = new xNotationService(context).Where(a => a.NotationType == xNotaionType.outputParameter && a.xParent.xParent.xParentId == nid).ToList().ToDictionary(a => a.NotationName ?? "", a => a.NotationValue ?? "");
            var outputs = new Dictionary<string, string>();
            foreach (var item in parameters)
            {
                string q = item.Value;
                // Each item from ExtractColumns is joined with dots twice: once to rebuild the
                // ${...} placeholder text being replaced, and once as the path looked up in the
                // outputs.
                foreach (var parts in q.ExtractColumns())
                {
                    q = q.Replace("${" + string.Join(".", parts) + "}",
                                  GetToken(outputsToken, string.Join(".", parts)));
                }
                // {data} and {output} both receive the whole output dictionary serialized as JSON.
                if (q.Contains("{data}"))
                    q = q.Replace("{data}", JsonConvert.SerializeObject(serviceOutputs));

                if (q.Contains("{output}"))
                    q = q.Replace("{output}", JsonConvert.SerializeObject(serviceOutputs));
                // Names are lowercased to suit UpdateForm. Two parameters differing only in case,
                // such as "Total" and "total", make Add throw.
                outputs.Add(item.Key.ToLower(), UseParser(q, GetFlowIdFromFlowStepId(flowStepId)));
            }
            // Without output parameters the form is not touched, and no step data snapshot is
            // written.
            if (parameters.Count > 0)
                return UpdateForm(flowStepId, outputs);
            return new xResult(Defaults.xCompeletedSucceed);
        }
        /// <summary>
        /// Same steps as the dictionary overload, for any object Newtonsoft can serialize. The
        /// embedded-JSON expansion lets nested string results be addressed by path as well.
        /// </summary>
        public xResult SetOutputs(Guid flowStepId, Guid nid, dynamic serviceOutputs)
        {
            JToken outputsToken = JToken.Parse(JsonConvert.SerializeObject(serviceOutputs));
            var parameters = new xNotationService(context).Where(a => a.NotationType == xNotaionType.outputParameter && a.xParent.xParent.xParentId == nid).ToList().ToDictionary(a => a.NotationName ?? "", a => a.NotationValue ?? "");
            var outputs = new Dictionary<string, string>();
            foreach (var item in parameters)
            {
                string q = item.Value;          // copy for replacements
                foreach (var parts in q.ExtractColumns())
                {
                    q = q.Replace("${" + string.Join(".", parts) + "}",
                                  GetToken(outputsToken, string.Join(".", parts)));
                }
                if (q.Contains("{data}"))
                    q = q.Replace("{data}", JsonConvert.SerializeObject(serviceOutputs));
                if (q.Contains("{output}"))
                    q = q.Replace("{output}", JsonConvert.SerializeObject(serviceOutputs));
                outputs.Add(item.Key.ToLower(), UseParser(q, GetFlowIdFromFlowStepId(flowStepId)));
            }
            if (parameters.Count > 0)
                return UpdateForm(flowStepId, outputs);
            return new xResult(Defaults.xCompeletedSucceed);
        }
        /// <summary>
        /// The raw property notations, without parsing. CallMessage reads their "name" and "value"
        /// parameters itself.
        /// </summary>
        public List<xNotation> GetExtensionProperties(Guid nid) => new xNotationService(context).Where(a => a.NotationType == xNotaionType.property && a.xParent.xParent.xParentId == nid).ToList();
        /// <summary>
        /// The border colour is stored on the diagram shape whose id is the element id plus "_di".
        /// For example "Task_1" looks up "Task_1_di". Gives "" when unset.
        /// </summary>
        public string GetBorderColorOfFlow(Guid pvid, string notationId) => new xNotationParamService(context).FirstOrDefault(a =>
                  a.xNotation.xProcessVersionId == pvid
                  && a.xNotation.NotationType == xNotaionType.BPMNDiagram
                  && a.xNotation.NotationId == notationId + "_di"
                  && a.Key == "border-color"
                  )?.Value ?? "";
        /// <summary>
        /// Continues from a step that has finished. With one outgoing flow it is followed without
        /// any check. With several, the first flow whose raw condition text equals the step's
        /// ParaphName is taken, compared exactly and without parsing. For example, ParaphName
        /// "Approve" matches a flow whose condition is exactly "Approve".
        /// </summary>
        public xResult ExecuteNextsOfFlowStep(xFlowStep flowStep, Guid pvid)
        {
            var nexts = GetNextFlows(new xNotationService(context).GetById(flowStep.xNotationId));
            if (nexts.Count == 0)
            {
                // An element with no outgoing flow is logged as a system error and reported as not
                // found, and nothing more runs.
                xLoger.Log(LogEventLevel.Error, xLogType.System, xResultType.Failed, "flowStep with (ID:{EntityId}) not contain any output", typeof(xFlowStep), flowStep.Id, null, null, null);
                return new xResult(Defaults.xNotFound);
            }
            if (nexts.Count == 1)
                return ExecuteTargetRefFlow(nexts[0], flowStep.xFlowId, flowStep.Id, pvid);
            foreach (var item in nexts)
            {
                var condition = GetConditionOfSequenceFlow(item);
                if (flowStep.ParaphName == condition)
                    return ExecuteTargetRefFlow(item, flowStep.xFlowId, flowStep.Id, pvid);
            }

            return new xResult(false, HttpStatusCode.NotFound, "Can't find next of flow step");
        }
        /// <summary>
        /// Before the target element runs, the sequence flow may set the flow's title, details and
        /// state code through its extension properties. The flow is updated only when at least one
        /// of them is non-empty. The targetRef must resolve, because Execute dereferences the
        /// notation it gets.
        /// </summary>
        public xResult ExecuteTargetRefFlow(xNotation sequenceFlow, Guid flowId, Guid parentId, Guid pvid)
        {
            var flow = new xFlowService(context).GetById(flowId);
            var title = GetExtensionProperty(sequenceFlow.Id, flowId, "SetProcessTitle");
            if (title != "")
            {
                // The flags stop updateTitleOfFlow from later overwriting the value with the
                // process-level template.
                flow.Title = title;
                flow.IsSetTitleOnFlow = true;
            }

            var details = GetExtensionProperty(sequenceFlow.Id, flowId, "SetProcessDetails");
            if (details != "")
            {
                flow.Details = details;
                flow.IsSetDetailsOnFlow = true;
            }

            var state = GetExtensionProperty(sequenceFlow.Id, flowId, "SetProcessState");
            if (state != "")
            {
                flow.StateCode = state;
                var states = GetStatesOfProcess(pvid, flowId);
                // The state title comes from the process's States JSON. With States
                // {"2":"Approved"}, state "2" gives "Approved", while "9" gives "".
                flow.StateTitle = states.ContainsKey(state) ? states[state] : "";
            }

            if (title != "" || details != "" || state != "")
            {
                var result = new xFlowService(context).Update(flow);
                if (!result.IsSucced)
                    return result;
            }
            var targetRef = ValueOfParam(sequenceFlow.Id, "targetRef");
            return Execute(FindById(pvid, targetRef), flowId, parentId);
        }
        /// <summary>
        /// Runs again at every Execute, so a process Title or Details template that uses form data
        /// is refreshed at each element, unless a sequence flow has fixed the value.
        /// </summary>
        public xResult updateTitleOfFlow(xFlow flow)
        {
            if (!flow.IsSetTitleOnFlow)
                flow.Title = GetTitleOfProcess(flow.xProcessVersionId, flow.Id);
            if (!flow.IsSetDetailsOnFlow)
                flow.Details = GetDetailsOfProcess(flow.xProcessVersionId, flow.Id);
            return new xFlowService(context).Update(flow);
        }
        /// <summary>
        /// Starts a new flow of the published, enabled process whose message start event matches
        /// the message name. It fills form fields from "set:" properties, commits, then applies
        /// "after:set:" properties and the initiator. It records a Done start step, continues the
        /// flow, and can return a data summary. The httpContext parameter hides the field, while
        /// UseParser calls still use the field.
        /// </summary>
        public xResult CallMessage(string message, Dictionary<string, string> inputs, HttpContext httpContext = null, bool needData = false)
        {
            IDateConvertor convertor = new ShamsiDateConvertor();
            xResult result = null;
            // Candidates are message definitions directly under a start event of a published
            // version of an enabled process.
            var all = new xNotationService(context).Where(a => a.NotationType == xNotaionType.messageEventDefinition && a.xParent.NotationType == xNotaionType.startEvent && a.xProcessVersion.Type == PublishType.Published && a.xProcessVersion.xProcess.IsEnable).Include("xProcessVersion").ToList();
            // The first definition whose referenced message name, parsed without a flow, equals
            // the requested name exactly is used, even if several processes listen for the same
            // name.
            var startMessage = all.FirstOrDefault(a => message == UseParser(FindById(a.xProcessVersionId, ValueOfParam(a.Id, "messageRef"))?.NotationName ?? ""));
            if (startMessage == null)
                return new xResult(false, HttpStatusCode.NotFound, $"پیام {message} یافت نشد.");
            // The permission check runs only when a request context is given. Execute calls this
            // method without one when a throw or end event sends a message.
            if (httpContext != null)
            {
                var groupsId = httpContext.GetxGroupsId();
                var notationId = new xNotationService(context).Where(a => a.Id == startMessage.xParentId).ToList(a => a.NotationId).FirstOrDefault();
                // The caller needs an enabled CallMessage permission on this process for one of
                // their groups. The permission's Message must be "All" or the NotationId of this
                // start event.
                if (!new xProcessPermissionService(context).Any(a => a.IsEnable && a.PermissionType == xProcessPermissionType.CallMessage && (a.Message == "All" || a.Message == notationId) && a.xProcessId == startMessage.xProcessVersion.xProcessId && groupsId.Contains(a.xGroupId)))
                    return new xResult(false, HttpStatusCode.Forbidden, $"شما دسترسی به فراخوانی پیام {message} را ندارید.");
            }

            var fields = new List<xField>();
            // A property named "set:Amount" targets the form field Amount, matched ignoring case,
            // and fields the form lacks are skipped. In the value, ${key} placeholders are
            // replaced from inputs, so {"amount":"500"} turns "${amount}" into "500". The result
            // is then parsed without flow context. Names starting "after:set:" do not start with
            // "set:" and are left for the second pass.
            GetExtensionProperties(startMessage.xParentId.Value).ForEach(p =>
            {
                var pn = ValueOfParam(p.Id, "name");
                if (pn.ToLower().StartsWith("set:"))
                {
                    var colName = pn.Split(':')[1];
                    var field = new xFieldService(context).FirstOrDefault(a => a.xFormId == startMessage.xProcessVersion.xFormId && a.Name.ToLower() == colName.ToLower());
                    if (field != null)
                    {
                        var pv = ValueOfParam(p.Id, "value");
                        foreach (var item in inputs)
                            pv = pv.Replace($"${{{item.Key}}}", item.Value);
                        field.Value = UseParser(pv);
                        fields.Add(field);
                    }
                }
            });

            // Instance receives clones, while the original field objects stay in fields for the
            // step data snapshot. The flow starts with no cover, which is set later from the
            // initiator.
            result = Instance(context, startMessage.xProcessVersion.xFormId, startMessage.xProcessVersionId, null, GetExtensionProperty(startMessage.xParentId.Value, null, "EstimatedTime"), fields.Select(a => a.Clone()).ToList());
            if (!result.IsSucced)
                return result;
            // The flow and its form entry are committed before the "after:set:" values are parsed
            // with the new flow id, because UseParser reads the flow back by that id.
            context.SaveChanges();
            var flowId = (Guid)result.Data;
            var newFlow = new xFlowService(context).Where(a => a.Id == flowId).Include("xProcessVersion.xForm").FirstOrDefault();
            var afterFields = new List<xField>();
            GetExtensionProperties(startMessage.xParentId.Value).ForEach(p =>
            {
                var pn = ValueOfParam(p.Id, "name");
                // "after:set:Code" targets field Code, the third segment after splitting on ':'.
                // These values are parsed with flow context, so they can use placeholders such as
                // {thisflow.TrackingCode}.
                if (pn.ToLower().StartsWith("after:set:"))
                {
                    var colName = pn.Split(':')[2];
                    var field = new xFieldService(context).FirstOrDefault(a => a.xFormId == startMessage.xProcessVersion.xFormId && a.Name.ToLower() == colName.ToLower());
                    if (field != null)
                    {
                        var pv = ValueOfParam(p.Id, "value");
                        foreach (var item in inputs)
                            pv = pv.Replace($"${{{item.Key}}}", item.Value);
                        field.Value = UseParser(pv, flowId);
                        afterFields.Add(field);
                    }
                }
            });
            // The after values are written to the entry and also appended to fields, so the start
            // step's act data shows both passes.
            if (afterFields.Count > 0)
            {
                result = xDynamicFormService.Update(context, newFlow.xProcessVersion.xForm, afterFields.Select(a => a.Clone()).ToList(), newFlow.EntryId.Value);
                if (!result.IsSucced)
                    return result;
                fields.AddRange(afterFields);
            }
            // The start event's "initiator" parameter, after ${key} substitution and parsing
            // against the new entry, must be empty or Guid text. If it is Guid text, it becomes
            // the flow's cover.
            var initiator = ValueOfParam(startMessage.xParentId.Value, "initiator");
            foreach (var item in inputs)
                initiator = initiator.Replace($"${{{item.Key}}}", item.Value);
            initiator = xParser.ProcessInput(initiator, newFlow.xProcessVersion?.xFormId, newFlow.EntryId, context, new ShamsiDateConvertor(), httpContext);
            if (!initiator.IsNullOrEmpty())
            {
                newFlow.xCoverId = Guid.Parse(initiator);
                result = new xFlowService(context).Update(newFlow);
                if (!result.IsSucced)
                    return result;
            }
            // The start event itself is recorded as a Done step assigned to the initiator. An
            // empty initiator leaves the step without a cover.
            result = InsertStep(flowId, startMessage.xParentId.Value, null, xFlowStepState.Done, initiator);
            if (!result.IsSucced)
                return result;
            var step = (xFlowStep)result.Data;
            result = xFormTool.InsertFlowStepData(step.Id, System.Text.Json.JsonSerializer.Serialize(
            xFormTool.GetSystemActData(step, context, httpContext, fields, newFlow.EntryId)), context);
            if (!result.IsSucced)
                return result;
            // Continuation starts from the start event's step, through its outgoing sequence
            // flows.
            result = ExecuteNextsOfFlowStep(step, startMessage.xProcessVersionId);
            if (!result.IsSucced)
                return result;
            var RedirectLink = ((BPMNExecuteResult)result.Data)?.RedirectLink;
            // With needData, Data is replaced by a summary of the flow and its form record, minus
            // the id and bookkeeping columns. Otherwise the continuation's result is returned as
            // it is.
            if (needData)
            {
                Dictionary<string, object> form = new();
                if (newFlow.xProcessVersion?.xFormId != null)
                {
                    var res = xDynamicFormService.Find(context, newFlow.xProcessVersion.xForm, new xFieldService(context).Where(a => a.xFormId == newFlow.xProcessVersion.xFormId).ToList(), convertor, new List<xFilterOption>() { new xFilterOption { PropertyName = "Id", PropertyValue = newFlow.EntryId } });
                    form = (Dictionary<string, object>)res.Data;
                    form.Remove("Id");
                    form.Remove("CreatedOn");
                    form.Remove("UpdatedOn");
                    form.Remove("RemovedOn");
                    form.Remove("IsRemoved");
                }
                result.Data = new
                {
                    newFlow.StartOn,
                    newFlow.TrackingCode,
                    newFlow.Id,
                    newFlow.EntryId,
                    newFlow.State,
                    RedirectLink,
                    Form = form,
                };
            }
            return result;
        }
        /// <summary>
        /// Runs one element: it refreshes the flow title, inserts a step whose state depends on the
        /// element type, attaches boundary timers, handles link and message throws, then dispatches
        /// on the type. Most branches recurse through ExecuteTargetRefFlow back into Execute, so
        /// one call can run a whole chain until each branch reaches an element that waits.
        /// </summary>
        public xResult Execute(xNotation notation, Guid flowId, Guid? parentId)
        {
            var executeResult = new BPMNExecuteResult { RedirectLink = "" };
            var Params = new xNotationParamService(context).Where(a => a.xNotationId == notation.Id).ToList();
            var flow = new xFlowService(context).GetById(flowId);
            if (flow == null)
                throw new Exception("flow notFound");
            var result = updateTitleOfFlow(flow);
            if (!result.IsSucced)
                return result;
            xFlowStep step;
            // A user task needs an assignee or candidate group after parsing, otherwise this
            // throws. Its step starts as NotSeen.
            if (notation.NotationType == xNotaionType.userTask)
            {
                var assignee = UseParser(Params.FirstOrDefault(a => a.Key == "assignee")?.Value ?? "", flowId);
                var candidateGroups = UseParser(Params.FirstOrDefault(a => a.Key == "candidateGroups")?.Value ?? "", flowId);
                if (assignee.IsNullOrEmpty() && candidateGroups.IsNullOrEmpty())
                    throw new Exception("انجام‌دهنده اقدام تنظیم نشده است!");
                result = InsertStep(flowId, notation.Id, parentId, xFlowStepState.NotSeen, assignee, candidateGroups);
                if (!result.IsSucced)
                    return result;
            }
            else if (notation.NotationType == xNotaionType.serviceTask || notation.NotationType == xNotaionType.inclusiveGateway || notation.NotationType == xNotaionType.parallelGateway || (notation.NotationType == xNotaionType.intermediateCatchEvent && new xNotationService(context).Any(a => a.xParentId == notation.Id && a.NotationType == xNotaionType.timerEventDefinition)))
            {
                // These steps start as Doing because they stay open while waiting: service tasks
                // until their run completes, gateways until the join count is met, and timer catch
                // events until the timer fires.
                result = InsertStep(flowId, notation.Id, parentId, xFlowStepState.Doing);
                if (!result.IsSucced)
                    return result;
            }
            else
            {
                // Every other element is recorded as already Done.
                result = InsertStep(flowId, notation.Id, parentId, xFlowStepState.Done);
                if (!result.IsSucced)
                    return result;
            }

            step = (xFlowStep)result.Data;
            var stepId = step.Id;
            if (notation.NotationType == xNotaionType.userTask)
            {
                // Timer boundary events are linked to the task through their attachedToRef
                // parameter, which holds the task's NotationId. Each gets a Doing child step of
                // the task. Its ParaphName stores the key returned by AddOrUpdateAttachTimer, and
                // RemoveAttachTimers later uses that key.
                foreach (var item in new xNotationService(context).Where(a => a.xProcessVersionId == notation.xProcessVersionId && a.NotationType == xNotaionType.boundaryEvent && a.xNotationParams.Any(a => a.Key == "attachedToRef" && a.Value == notation.NotationId) && a.xChildren.Any(a => a.NotationType == xNotaionType.timerEventDefinition)).ToList())
                {
                    result = InsertStep(flowId, item.Id, stepId, xFlowStepState.Doing);
                    if (!result.IsSucced)
                        return result;
                    var ParaphName = SetOrUpdateTimerFunctions.AddOrUpdateAttachTimer(this, item.Id, ((xFlowStep)result.Data).Id);
                    var timerStep = (xFlowStep)result.Data;
                    timerStep.ParaphName = ParaphName;
                    result = new xFlowStepService(context).Update(timerStep);
                    if (!result.IsSucced)
                        return result;
                }
            }

            // A link throw jumps to the catch event with the same link name in this version and
            // returns at once, so end-event closing is skipped for it. A message throw parses the
            // message name, collects the inputs and starts another flow through CallMessage.
            if (notation.NotationType == xNotaionType.intermediateThrowEvent || notation.NotationType == xNotaionType.endEvent)
            {
                var childs = GetChilds(notation);
                var linkEventDefinition = childs.FirstOrDefault(a => a.NotationType == xNotaionType.linkEventDefinition);
                if (linkEventDefinition != null)
                {
                    var target = new xNotationService(context).Where(a => a.xProcessVersionId == notation.xProcessVersionId && a.NotationName == linkEventDefinition.NotationName && a.NotationType == xNotaionType.linkEventDefinition && a.xParent.NotationType == xNotaionType.intermediateCatchEvent).Include("xParent").FirstOrDefault()?.xParent;
                    if (target != null)
                        return Execute(target, flowId, stepId);
                    return new xResult(false, HttpStatusCode.NotFound, $"catchLink '{linkEventDefinition.NotationName}' Notfound");
                }
                else if (childs.FirstOrDefault(a => a.NotationType == xNotaionType.messageEventDefinition) is var message && message != null)
                {
                    string messageName = UseParser(FindById(message.xProcessVersionId, ValueOfParam(message.Id, "messageRef"))?.NotationName ?? "", flowId);
                    var inputs = GetInputs(stepId, notation.Id);
                    result = CallMessage(messageName, inputs);
                    if (!result.IsSucced)
                        return result;
                    if (!((BPMNExecuteResult)result.Data)?.RedirectLink.IsNullOrEmpty() ?? false)
                        executeResult = (BPMNExecuteResult)result.Data;
                }
            }
            if (notation.NotationType == xNotaionType.serviceTask)
            {
                // The service runner takes over both the step and what comes after, so its result
                // is returned directly.
                return Services.Run(this, context, httpContext, step, notation);
            }
            else if (notation.NotationType == xNotaionType.intermediateCatchEvent && new xNotationService(context).Any(a => a.xParentId == notation.Id && a.NotationType == xNotaionType.timerEventDefinition))
            {
                // The timer is scheduled against the Doing step, and no outgoing flow is followed
                // here.
                SetOrUpdateTimerFunctions.AddOrUpdateIntermediateTimer(this, notation.Id, step);
            }
            else if (notation.NotationType == xNotaionType.userTask)
            {
                if (!executeResult.RedirectLink.IsNullOrEmpty())
                    return new xResult(true, HttpStatusCode.OK, "", executeResult);

                // If the new task is assigned to one of the current session's covers, the result
                // carries a link to the act page for this step, so the same user can continue at
                // once. Otherwise the link stays empty.
                HashSet<Guid> covers = xSession.xCovers(httpContext).Select(a => a.Id).ToHashSet();
                if (step.xCoverId != null && covers.Contains(step.xCoverId.Value))
                    return new xResult(true, HttpStatusCode.OK, "", new BPMNExecuteResult { RedirectLink = $"/jupyter/process/act?fsid={stepId}" });
            }
            else if (notation.NotationType == xNotaionType.exclusiveGateway)
            {
                // The gateway's own step becomes the parent of the next steps, and only the first
                // matching outgoing flow runs.
                return ExecuteGateway(notation, flow.Id, stepId, flow.xProcessVersionId, false);
            }
            else if (notation.NotationType == xNotaionType.parallelGateway)
            {
                // A join fires when the number of Doing steps of this gateway in the flow is a
                // multiple of its incoming flow count. With 3 incoming flows, arrivals 1 and 2
                // give counts 1 and 2 and wait, and arrival 3 gives 0 and continues.
                if (new xFlowStepService(context).Count(a => a.xFlowId == flowId && a.State == xFlowStepState.Doing && a.xNotation.NotationId == notation.NotationId) % GetPreviouseFlows(notation).Count != 0)
                    return new xResult(true, HttpStatusCode.OK, "", executeResult);
                // Closing all waiting join steps is what resets the modulo count above. If this
                // loop were skipped, later arrivals would be counted on top of the old ones and
                // the join would fire at the wrong time. They are closed before the gateway goes
                // on, so an end event reached from here finds no open step.
                foreach (var item in new xFlowStepService(context).Where(a => a.xFlowId == flowId && a.State == xFlowStepState.Doing && a.xNotation.NotationId == notation.NotationId).ToList())
                {
                    item.State = xFlowStepState.Done;
                    result = new xFlowStepService(context).Update(item);
                    if (!result.IsSucced)
                        return result;
                }
                // A parallel split takes every outgoing flow and ignores conditions.
                result = ExecuteGateway(notation, flow.Id, stepId, flow.xProcessVersionId, true, false);
                if (!result.IsSucced)
                    return result;
                if (!((BPMNExecuteResult)result.Data)?.RedirectLink.IsNullOrEmpty() ?? false)
                    executeResult = (BPMNExecuteResult)result.Data;
            }
            else if (notation.NotationType == xNotaionType.inclusiveGateway)
            {
                // Same join rule as the parallel gateway, e.g. 2 incoming flows need 2 Doing steps
                // before continuing. The difference is that ExecuteGateway checks conditions here,
                // so only the outgoing flows whose condition is met (else the default) are taken;
                // the parallel gateway takes every outgoing flow regardless of its condition.
                if (new xFlowStepService(context).Count(a => a.xFlowId == flowId && a.State == xFlowStepState.Doing && a.xNotation.NotationId == notation.NotationId) % GetPreviouseFlows(notation).Count != 0)
                    return new xResult(true, HttpStatusCode.OK, "", executeResult);
                foreach (var item in new xFlowStepService(context).Where(a => a.xFlowId == flowId && a.State == xFlowStepState.Doing && a.xNotation.NotationId == notation.NotationId).ToList())
                {
                    item.State = xFlowStepState.Done;
                    result = new xFlowStepService(context).Update(item);
                    if (!result.IsSucced)
                        return result;
                }
                result = ExecuteGateway(notation, flow.Id, stepId, flow.xProcessVersionId, true);
                if (!result.IsSucced)
                    return result;
                if (!((BPMNExecuteResult)result.Data)?.RedirectLink.IsNullOrEmpty() ?? false)
                    executeResult = (BPMNExecuteResult)result.Data;
            }
            else if (notation.NotationType == xNotaionType.endEvent)
            {
                // A terminate end event closes every open step of the flow and ends the flow. A plain
                // end event ends the flow only when no step is left open.
                if (new xNotationService(context).Any(a => a.xParentId == notation.Id && a.NotationType == xNotaionType.terminateEventDefinition))
                {
                    var xFlowStepService = new xFlowStepService(context);
                    foreach (var item in xFlowStepService.Where(a => a.State != xFlowStepState.Done && a.xFlowId == flowId).ToList())
                    {
                        item.State = xFlowStepState.Done;
                        // Each closed step is stamped as a System paraph with a fixed message and
                        // the current time, which sets it apart from steps users completed.
                        item.Paraph = "فرایند خاتمه یافته است.";
                        item.ParaphType = ParaphType.System;
                        item.ParaphName = "System";
                        item.ParaphOn = DateTime.UtcNow;
                        result = xFlowStepService.Update(item);
                        if (!result.IsSucced)
                            return result;
                    }
                    flow.State = xFlowState.Done;
                    flow.EndOn = DateTime.UtcNow;
                    flow.IsDone = true;
                    result = new xFlowService(context).Update(flow);
                    if (!result.IsSucced)
                        return result;
                }
                else if (!FlowHasToken(flowId))
                {
                    // The end step itself was inserted as Done, so it does not count. An open step
                    // on another branch, such as a NotSeen user task, keeps the flow running.
                    flow.State = xFlowState.Done;
                    flow.EndOn = DateTime.UtcNow;
                    flow.IsDone = true;
                    result = new xFlowService(context).Update(flow);
                    if (!result.IsSucced)
                        return result;
                }
            }
            else if (notation.NotationType == xNotaionType.scriptTask)
            {
                // Only the first script child is used. Its text is evaluated through the parser
                // with the flow's context, not run as code.
                var script = GetChilds(notation, xNotaionType.script).FirstOrDefault();
                if (script == null)
                    return new xResult(false, HttpStatusCode.NotFound, "اسکریپت یافت نشد");
                var scriptResult = UseParser(script.NotationValue ?? "", flowId);
                var resultVariable = ValueOfParam(notation.Id, "resultVariable");
                // When resultVariable is set, the parsed result is stored in the form field of
                // that name, lowercased to suit UpdateForm.
                if (!resultVariable.IsNullOrEmpty())
                {
                    result = UpdateForm(stepId, new Dictionary<string, string> { { resultVariable.ToLower(), scriptResult } });
                    if (!result.IsSucced)
                        return result;
                }
                // Every outgoing flow of the script task is followed without checking conditions.
                foreach (var item in GetNextFlows(notation))
                {
                    result = ExecuteTargetRefFlow(item, flowId, stepId, flow.xProcessVersionId);
                    if (!result.IsSucced)
                        return result;
                    if (!((BPMNExecuteResult)result.Data)?.RedirectLink.IsNullOrEmpty() ?? false)
                        executeResult = (BPMNExecuteResult)result.Data;
                }
            }
            else
            {
                // Start events, plain intermediate events and other elements without special
                // handling follow every outgoing flow, and conditions are not checked.
                foreach (var item in GetNextFlows(notation))
                {
                    result = ExecuteTargetRefFlow(item, flowId, stepId, flow.xProcessVersionId);
                    if (!result.IsSucced)
                        return result;
                    if (!((BPMNExecuteResult)result.Data)?.RedirectLink.IsNullOrEmpty() ?? false)
                        executeResult = (BPMNExecuteResult)result.Data;
                }
            }
            // A successful result always carries a BPMNExecuteResult, which callers up the
            // recursion cast to read RedirectLink.
            return new xResult(true, HttpStatusCode.OK, "", executeResult);
        }
        /// <summary>
        /// If the version has no process element, FirstOrDefault gives Guid.Empty, and the property
        /// lookup then finds nothing.
        /// </summary>
        private string GetTitleOfProcess(Guid xProcessVersionId, Guid? flowId = null) => GetExtensionProperty(new xNotationService(context).Where(a => a.xProcessVersionId == xProcessVersionId && a.NotationType == xNotaionType.process).ToList(a => a.Id).FirstOrDefault(), flowId, "Title");
        public string GetDetailsOfProcess(Guid xProcessVersionId, Guid? flowId = null) => GetExtensionProperty(new xNotationService(context).Where(a => a.xProcessVersionId == xProcessVersionId && a.NotationType == xNotaionType.process).ToList(a => a.Id).FirstOrDefault(), flowId, "Details");
        /// <summary>
        /// The States property holds a JSON object mapping state codes to titles. Empty text gives
        /// an empty dictionary, and text that is not a JSON object of strings makes the
        /// deserializer throw.
        /// </summary>
        public Dictionary<string, string> GetStatesOfProcess(Guid xProcessVersionId, Guid? flowId = null)
        {
            var xNotationId = new xNotationService(context).Where(a => a.xProcessVersionId == xProcessVersionId && a.NotationType == xNotaionType.process).ToList(a => a.Id).FirstOrDefault();
            var data = GetExtensionProperty(xNotationId, flowId, "States");
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(data.IsNullOrEmpty() ? "{}" : data);
        }
        /// <summary>
        /// Same lookup as GetStatesOfProcess, using the StateDetails property.
        /// </summary>
        public Dictionary<string, string> GetStateDetailsOfProcess(Guid xProcessVersionId, Guid? flowId = null)
        {
            var xNotationId = new xNotationService(context).Where(a => a.xProcessVersionId == xProcessVersionId && a.NotationType == xNotaionType.process).ToList(a => a.Id).FirstOrDefault();
            var data = GetExtensionProperty(xNotationId, flowId, "StateDetails");
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(data.IsNullOrEmpty() ? "{}" : data);
        }

        /// <summary>
        /// The incoming children of an element hold sequence flow ids in their NotationValue. Each
        /// is resolved to its sequence flow, and one that cannot be found throws.
        /// GetPreviouseFlows(notation).Count is the join size used by the gateways.
        /// </summary>
        public List<xNotation> GetPreviouseFlows(xNotation notation)
        {
            var incomings = new xNotationService(context).Where(a => a.xParentId == notation.Id && a.NotationType == xNotaionType.incoming).ToList();
            if (incomings.Count == 0)
                return new();
            List<xNotation> result = new();
            foreach (var item in incomings)
            {
                var target = FindById(notation.xProcessVersionId, item.NotationValue ?? "");
                if (target == null)
                    throw new Exception("outgoing sequence (id = " + item.NotationId + ") notFound");
                result.Add(target);
            }
            return result;
        }
        /// <summary>
        /// Resolves the element by its model id first and throws when it is absent.
        /// </summary>
        public List<xNotation> GetPreviouseFlowsById(Guid pvid, string id)
        {
            var notation = FindById(pvid, id);
            if (notation == null)
                throw new Exception("notation (id = " + id + ") notFound");
            return GetPreviouseFlows(notation);
        }
        /// <summary>
        /// Goes one step further back than GetPreviouseFlows, from each incoming sequence flow to
        /// the element named by its sourceRef.
        /// </summary>
        public List<xNotation> FindPreviouses(xNotation notation)
        {
            List<xNotation> xNotations = new();
            foreach (var item in GetPreviouseFlows(notation))
            {
                var sourceRef = ValueOfParam(item.Id, "sourceRef");
                var target = FindById(notation.xProcessVersionId, sourceRef);
                if (target == null)
                    throw new Exception("outgoing notation (id = " + sourceRef + ") notFound");
                xNotations.Add(target);
            }
            return xNotations;
        }
        public List<xNotation> FindPrevioussById(Guid pvid, string id)
        {
            var notation = FindById(pvid, id);
            if (notation == null)
                throw new Exception("notation (id = " + id + ") notFound");
            return FindPreviouses(notation);
        }

        /// <summary>
        /// Outgoing children hold sequence flow ids. The flows are returned in query order, and a
        /// dangling reference throws.
        /// </summary>
        public List<xNotation> GetNextFlows(xNotation notation)
        {
            var outgoings = new xNotationService(context).Where(a => a.xParentId == notation.Id && a.NotationType == xNotaionType.outgoing).ToList();
            if (outgoings.Count == 0)
                return new();
            List<xNotation> result = new();
            foreach (var item in outgoings)
            {
                var target = FindById(notation.xProcessVersionId, item.NotationValue ?? "");
                if (target == null)
                    throw new Exception("outgoing sequence (id = " + item.NotationId + ") notFound");
                result.Add(target);
            }
            return result;
        }
        public List<xNotation> GetNextFlowsById(Guid pvid, string id)
        {
            var notation = FindById(pvid, id);
            if (notation == null)
                throw new Exception("notation (id = " + id + ") notFound");
            return GetNextFlows(notation);
        }
        /// <summary>
        /// Resolves each outgoing sequence flow's targetRef to the element it points at, and throws
        /// when the target is missing.
        /// </summary>
        public List<xNotation> FindNexts(xNotation notation)
        {
            List<xNotation> xNotations = new();
            foreach (var item in GetNextFlows(notation))
            {
                var targetRef = ValueOfParam(item.Id, "targetRef");
                var target = FindById(notation.xProcessVersionId, targetRef);
                if (target == null)
                    throw new Exception("outgoing notation (id = " + targetRef + ") notFound");
                xNotations.Add(target);
            }
            return xNotations;
        }
        public List<xNotation> FindNextsById(Guid pvid, string id)
        {
            var notation = FindById(pvid, id);
            if (notation == null)
                throw new Exception("notation (id = " + id + ") notFound");
            return FindNexts(notation);
        }
        /// <summary>
        /// Elements without an id are stored with an empty NotationId, so an empty id finds nothing.
        /// </summary>
        public xNotation FindById(Guid pvid, string id) => id == "" ? null : new xNotationService(context).FirstOrDefault(a => a.NotationId == id && a.xProcessVersionId == pvid);
        /// <summary>
        /// The plain start event is one placed directly under the process element with no timer,
        /// message or signal definition. It gives null when there is none and the first match when
        /// there are several.
        /// </summary>
        public xNotation Start(Guid pvid) => new xNotationService(context).FirstOrDefault(a => a.NotationType == xNotaionType.startEvent && a.xProcessVersionId == pvid && a.xParent.NotationType == xNotaionType.process && a.xChildren.All(b => b.NotationType != xNotaionType.timerEventDefinition && b.NotationType != xNotaionType.messageEventDefinition && b.NotationType != xNotaionType.signalEventDefinition));

        /// <summary>
        /// Carries an optional redirect link back up the recursive Execute calls. Each level keeps
        /// the latest non-empty link it receives.
        /// </summary>
        public class BPMNExecuteResult
        {
            /// <summary>
            /// An empty or null link means no redirect. Checks use IsNullOrEmpty, so both count the
            /// same.
            /// </summary>
            public string RedirectLink { get; set; }
        }
    }
}
