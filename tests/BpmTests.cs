/*
 * End-to-end tests of the BPMN engine: each test builds a diagram string with the static helpers,
 * saves it as a process version, starts or moves a flow, and then checks the steps, the flow row,
 * other stored rows and the Hangfire jobs it left behind. Every test makes its own context with
 * Db.Create, except the job-server test, which uses a file database. The one shared state is
 * JobStorage.Current, which holds all jobs from every test in the class. Job lookups therefore
 * filter by a step or notation id instead of assuming the store is empty. Steps are compared as
 * sorted "notation:state" strings, so the order in which the engine writes them never matters.
 */
using System.Security;
using System.Xml.Linq;
using Hangfire;
using Hangfire.InMemory;
using Hangfire.Storage;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using velvoLix.Basic;
using xBasic.Date;
using velvoLix.Hangfire;
using velvoLix.Model.Cartable;
using velvoLix.Model.Common;
using velvoLix.Model.Finance;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Module.Form;
using velvoLix.Model.Module.Process;
using velvoLix.Service.Module.Flow;
using velvoLix.Service.Module.Proccess;
using xLogic.BPM;
using xLogic.ServiceTools.Module.Process;

namespace tests;

/// <summary>
/// The process engine on the SQLite stand-in: versions saved through their service (which splits
/// the XML into notation rows), flows made with Instance and run with Execute(Start(pvid)), tasks
/// finished with DoneStepAndExcuteNexts, and the jobs Hangfire stored run by calling them.
/// </summary>
public class BpmTests
{
    /// <summary>
    /// A static constructor runs once, before the first test of the class. RunJob and the job
    /// lookups read jobs back through JobStorage.Current, so the in-memory store given here is the
    /// one all tests share.
    /// </summary>
    static BpmTests() => xHangfireManager.Init(new InMemoryStorage());

    // Writes a diagram from its nodes and flows; each node gets its incoming/outgoing children.
    static string Bpmn(string body, string definitions = "")
    {
        // BPMN 2.0 model namespace; the element names below are matched in it, including
        // sequenceFlow and the incoming/outgoing children added.
        XNamespace b = "http://www.omg.org/spec/BPMN/20100524/MODEL";
        // definitions goes ahead of the process, at the definitions level, which is where the
        // message elements used by the message tests go.
        var doc = XDocument.Parse($"""<bpmn:definitions xmlns:bpmn="{b}" xmlns:camunda="http://camunda.org/schema/1.0/bpmn" id="D">{definitions}<bpmn:process id="P">{body}</bpmn:process></bpmn:definitions>""");
        // This list is taken before any incoming/outgoing children are added; those children have
        // no id, so they never join it.
        var nodes = doc.Descendants().Where(a => a.Attribute("id") != null).ToList();
        foreach (var flow in nodes.Where(a => a.Name == b + "sequenceFlow").ToList())
        {
            // AddFirst puts the references ahead of children the node already has, such as
            // extension elements or event definitions. A sourceRef or targetRef that names no
            // element makes First throw. For example, Sequence("S", "U1") gives S
            // <outgoing>S_U1</outgoing> and gives U1 <incoming>S_U1</incoming>.
            nodes.First(a => a.Attribute("id")!.Value == flow.Attribute("sourceRef")!.Value).AddFirst(new XElement(b + "outgoing", flow.Attribute("id")!.Value));
            nodes.First(a => a.Attribute("id")!.Value == flow.Attribute("targetRef")!.Value).AddFirst(new XElement(b + "incoming", flow.Attribute("id")!.Value));
        }
        return doc.ToString();
    }

    /// <summary>
    /// The flow id is always from_to, e.g. "G_B"; the exclusive gateway test names its default flow
    /// by that id. name becomes the button title in the paraph test, and an empty name still writes
    /// name="".
    /// </summary>
    static string Sequence(string from, string to, string inner = "", string name = "") =>
        $"""<bpmn:sequenceFlow id="{from}_{to}" name="{name}" sourceRef="{from}" targetRef="{to}">{inner}</bpmn:sequenceFlow>""";

    /// <summary>
    /// The text goes in unescaped, so it must be valid XML content; the tests pass plain words such
    /// as true, yes or no.
    /// </summary>
    static string Condition(string text) => $"<bpmn:conditionExpression>{text}</bpmn:conditionExpression>";

    /// <summary>
    /// Values are escaped because they land in an attribute and may hold quotes, like the States
    /// JSON; the XML parser restores them, and names are written as given.
    /// </summary>
    static string Properties(params (string Name, string Value)[] properties) =>
        "<bpmn:extensionElements><camunda:properties>" + string.Concat(properties.Select(a => $"""<camunda:property name="{a.Name}" value="{SecurityElement.Escape(a.Value)}"/>""")) + "</camunda:properties></bpmn:extensionElements>";

    /// <summary>
    /// Each value is escaped as element content, so a body such as {"item":"${Item}"} reaches the
    /// engine unchanged after parsing.
    /// </summary>
    static string Inputs(params (string Name, string Value)[] inputs) =>
        "<bpmn:extensionElements><camunda:inputOutput>" + string.Concat(inputs.Select(a => $"""<camunda:inputParameter name="{a.Name}">{SecurityElement.Escape(a.Value)}</camunda:inputParameter>""")) + "</camunda:inputOutput></bpmn:extensionElements>";

    /// <summary>
    /// Always writes an inputOutput block, even with no inputs. The topic string (parserexcution,
    /// sms, api, payment) is what picks the work the engine does in these tests.
    /// </summary>
    static string ServiceTask(string id, string topic, params (string, string)[] inputs) =>
        $"""<bpmn:serviceTask id="{id}" camunda:type="external" camunda:topic="{topic}">{Inputs(inputs)}</bpmn:serviceTask>""";

    /// <summary>
    /// Ends with the closing &lt;/camunda:inputOutput&gt;, so callers splice it in by replacing the
    /// service task's own closing tag; this puts the output parameter after the inputs, in the same
    /// block. value is not escaped.
    /// </summary>
    static string Output(string name, string value) => $"""<camunda:outputParameter name="{name}">{value}</camunda:outputParameter></camunda:inputOutput>""";

    static xProcessVersion Version(xContext context, string definition, xForm? form = null, PublishType type = PublishType.Published)
    {
        // With no form given, a bare form is added in the module from Db.Module, and the process
        // is put in the same module as the form.
        form ??= Db.Add(context, new xForm { xModuleId = Db.Module(context).Id, CustomJSCode = "" });
        var process = Db.Add(context, new xProcess { xModuleId = form.xModuleId, Title = "p", IsEnable = true });
        // type defaults to Published. Tests that need the publish-time work save the version as
        // Test first, then switch it to Published and call Update.
        var version = new xProcessVersion { xProcessId = process.Id, xFormId = form.Id, Type = type, ProcessDefinition = definition };
        Assert.True(new xProcessVersionService(context).Insert(version).IsSucced);
        return version;
    }

    static Guid Publish(xContext context, string definition, xForm? form = null) => Version(context, definition, form).Id;

    // A form of text fields whose table the form engine makes.
    static xForm Form(xContext context, params string[] fields)
    {
        // The name takes the first 8 hex digits of a new Guid, so several forms in one database
        // never share a name.
        var form = Db.Add(context, new xForm { xModuleId = Db.Module(context).Id, Prefix = "bpm", Name = "f" + Guid.NewGuid().ToString("N")[..8], CustomJSCode = "" });
        foreach (var field in fields)
            Db.Add(context, new xField { xFormId = form.Id, Name = field, Title = field });
        Assert.True(xDynamicFormService.CreateTable(context, form).IsSucced);
        return form;
    }

    static object Entry(xContext context, xForm form, Guid? entryId, string field) =>
        xDynamicFormService.Model(context, form, [], new ShamsiDateConvertor(), entryId!.Value)![field];

    static Guid Run(xContext context, Guid pvid, Guid? coverId, xForm? form = null, params (string Name, string Value)[] values)
    {
        var bpmn = new BPMN(context);
        // The fields are read with AsNoTracking, so setting Value below only fills the list handed
        // to Instance and is never saved back to the xField rows.
        var fields = form == null ? new List<xField>() : context.Set<xField>().AsNoTracking().Where(a => a.xFormId == form.Id).ToList();
        // A field not named in values gets "", because the default tuple's Value is null. For
        // example, fields Item, Path, Reply with ("Item", "book") give book, "", "".
        fields.ForEach(a => a.Value = values.FirstOrDefault(b => b.Name == a.Name).Value ?? "");
        var instance = bpmn.Instance(context, form?.Id, pvid, coverId, "", fields);
        Assert.True(instance.IsSucced, instance.Description);
        // Data holds the new flow's id. Execute then starts from the version's start notation and
        // carries the flow as far as it goes, until it stops at a waiting task or timer or reaches
        // the end.
        var flowId = (Guid)instance.Data!;
        var result = bpmn.Execute(bpmn.Start(pvid), flowId, null);
        Assert.True(result.IsSucced, result.Description);
        return flowId;
    }

    /// <summary>
    /// Each cover belongs to the person Db.Person gives for the mobile number; tests that need two
    /// covers pass a second number.
    /// </summary>
    static xCover Cover(xContext context, string mobile = "09120000000") => Db.Add(context, new xCover { xPeopleId = Db.Person(context, mobile).Id });

    static List<xFlowStep> Steps(xContext context, Guid flowId) =>
        context.Set<xFlowStep>().AsNoTracking().Include(a => a.xNotation).Include(a => a.xCover).Where(a => a.xFlowId == flowId).ToList();

    /// <summary>
    /// Single throws when a notation has no step or several. After the parallel join G2 has two
    /// steps, so Step(..., "G2") would fail there.
    /// </summary>
    static xFlowStep Step(xContext context, Guid flowId, string notationId) => Steps(context, flowId).Single(a => a.xNotation.NotationId == notationId);

    /// <summary>
    /// Each entry is "notation:state", e.g. "U1:NotSeen". They are sorted, so the expected arrays
    /// in the tests are listed in sorted order.
    /// </summary>
    static string[] States(xContext context, Guid flowId) => Steps(context, flowId).Select(a => $"{a.xNotation.NotationId}:{a.State}").Order().ToArray();

    static xFlow Flow(xContext context, Guid flowId) => context.Set<xFlow>().AsNoTracking().Single(a => a.Id == flowId);

    static void RunJob(xContext context, string jobId)
    {
        var job = JobStorage.Current.GetConnection().GetJobData(jobId).Job;
        // Invokes the stored method directly on a TimerFunctions built on the test's context,
        // without a Hangfire server, so the job runs synchronously against the same database. A
        // job whose method is not a TimerFunctions member makes Invoke throw.
        job.Method.Invoke(new TimerFunctions(context), job.Args.ToArray());
    }

    /// <summary>
    /// Reads a property by name; a name the object lacks ends in a NullReferenceException.
    /// </summary>
    static object? Get(object item, string name) => item.GetType().GetProperty(name)!.GetValue(item);

    [Fact]
    public void UserTasksWaitForTheirAssigneeOrGroupAndTheEndEventClosesTheFlow()
    {
        using var context = Db.Create();
        var cover = Cover(context);
        var group = Db.Add(context, new xGroup { Title = "Clerks", Name = "clerks" });
        // "{initiator}" is resolved to the cover passed to Run; candidateGroups names the group
        // "clerks" added just above.
        var pvid = Publish(context, Bpmn("""<bpmn:startEvent id="S"/><bpmn:userTask id="U1" camunda:assignee="{initiator}"/><bpmn:userTask id="U2" camunda:candidateGroups="clerks"/><bpmn:endEvent id="E"/>"""
            + Sequence("S", "U1") + Sequence("U1", "U2") + Sequence("U2", "E")));
        var bpmn = new BPMN(context);

        var flowId = Run(context, pvid, cover.Id);
        // Only the start step is done. U1 waits as NotSeen, and U2 has no step yet.
        Assert.Equal(new[] { "S:Done", "U1:NotSeen" }, States(context, flowId));
        Assert.Equal(cover.Id, Step(context, flowId, "U1").xCoverId);

        Assert.True(bpmn.DoneStepAndExcuteNexts(Step(context, flowId, "U1").Id, pvid).IsSucced);
        // Finishing U1 creates U2's step, which is assigned to the group rather than to a cover.
        Assert.Equal(group.Id, Step(context, flowId, "U2").xGroupId);
        // The flow stays open while U2 waits.
        Assert.False(Flow(context, flowId).IsDone);

        Assert.True(bpmn.DoneStepAndExcuteNexts(Step(context, flowId, "U2").Id, pvid).IsSucced);
        Assert.Equal(new[] { "E:Done", "S:Done", "U1:Done", "U2:Done" }, States(context, flowId));
        Assert.Equal(xFlowState.Done, Flow(context, flowId).State);
        Assert.True(Flow(context, flowId).IsDone);
    }

    [Theory]
    [InlineData("true", "A")]
    [InlineData("false", "B")]
    [InlineData("false", "")]
    public void ExclusiveGatewayTakesTheTrueConditionElseItsDefaultElseRefuses(string condition, string reached)
    {
        using var context = Db.Create();
        var cover = Cover(context);
        // Row by row: with condition true the flow goes to A; with false it goes to B, the default
        // flow G_B. With reached "" the default attribute is empty, so no flow qualifies. G_B
        // itself has no condition and is picked only as the default.
        var pvid = Publish(context, Bpmn($"""<bpmn:startEvent id="S"/><bpmn:exclusiveGateway id="G" default="{(reached == "" ? "" : "G_B")}"/><bpmn:userTask id="A" camunda:assignee="{cover.Id}"/><bpmn:userTask id="B" camunda:assignee="{cover.Id}"/>"""
            + Sequence("S", "G") + Sequence("G", "A", Condition(condition)) + Sequence("G", "B")));

        if (reached == "")
        {
            // The engine throws out of Execute rather than returning a failed result, and the
            // exact message is part of what is checked.
            Assert.Equal("Gateway not support standard BPMN", Assert.Throws<Exception>(() => Run(context, pvid, cover.Id)).Message);
            return;
        }
        var flowId = Run(context, pvid, cover.Id);

        Assert.Equal(new[] { $"{reached}:NotSeen", "G:Done", "S:Done" }, States(context, flowId));
    }

    [Fact]
    public void ParallelGatewaySplitsIntoEveryFlowAndJoinsWhenAllHaveArrived()
    {
        using var context = Db.Create();
        var cover = Cover(context);
        var pvid = Publish(context, Bpmn($"""<bpmn:startEvent id="S"/><bpmn:parallelGateway id="G1"/><bpmn:userTask id="A" camunda:assignee="{cover.Id}"/><bpmn:userTask id="B" camunda:assignee="{cover.Id}"/><bpmn:parallelGateway id="G2"/><bpmn:endEvent id="E"/>"""
            + Sequence("S", "G1") + Sequence("G1", "A") + Sequence("G1", "B") + Sequence("A", "G2") + Sequence("B", "G2") + Sequence("G2", "E")));
        var bpmn = new BPMN(context);

        var flowId = Run(context, pvid, cover.Id);
        // The split creates both branches at once, and G1 is done.
        Assert.Equal(new[] { "A:NotSeen", "B:NotSeen", "G1:Done", "S:Done" }, States(context, flowId));

        Assert.True(bpmn.DoneStepAndExcuteNexts(Step(context, flowId, "A").Id, pvid).IsSucced);
        // The first branch to arrive leaves the joining gateway G2 Doing, waiting for the other
        // branch.
        Assert.Equal(new[] { "A:Done", "B:NotSeen", "G1:Done", "G2:Doing", "S:Done" }, States(context, flowId));

        Assert.True(bpmn.DoneStepAndExcuteNexts(Step(context, flowId, "B").Id, pvid).IsSucced);
        // One G2 step exists per arriving branch, so two are listed. Both are done once the join
        // fires and E closes the flow.
        Assert.Equal(new[] { "A:Done", "B:Done", "E:Done", "G1:Done", "G2:Done", "G2:Done", "S:Done" }, States(context, flowId));
        Assert.True(Flow(context, flowId).IsDone);
    }

    [Fact]
    public void TheParaphOfAUserTaskChoosesAmongItsOutgoingFlows()
    {
        using var context = Db.Create();
        var cover = Cover(context);
        var pvid = Publish(context, Bpmn($"""<bpmn:startEvent id="S"/><bpmn:userTask id="U" camunda:assignee="{cover.Id}"/><bpmn:endEvent id="Ok"/><bpmn:endEvent id="No"/>"""
            + Sequence("S", "U") + Sequence("U", "Ok", Properties(("Type", "Accept")) + Condition("yes"), "Approve") + Sequence("U", "No", Properties(("Type", "Reject")) + Condition("no"), "Refuse")));
        var bpmn = new BPMN(context);
        var flowId = Run(context, pvid, cover.Id);
        var task = Step(context, flowId, "U");

        var buttons = bpmn.GetButtonsOfNotation(task.xNotation).ToList();
        // The button property is spelled "conditon" as the engine's object has it. Accept maps to
        // green and Reject to red.
        Assert.Equal(new[] { "Approve:yes:green", "Refuse:no:red" }, buttons.Select(a => $"{Get(a, "title")}:{Get(a, "conditon")}:{Get(a, "color")}"));

        // Setting ParaphName to "no", the condition text of Refuse, picks the flow to No. It is
        // saved through the service before DoneStepAndExcuteNexts reads the step.
        task.ParaphName = "no";
        Assert.True(new xFlowStepService(context).Update(task).IsSucced);
        Assert.True(bpmn.DoneStepAndExcuteNexts(task.Id, pvid).IsSucced);
        Assert.Equal(new[] { "No:Done", "S:Done", "U:Done" }, States(context, flowId));
    }

    [Fact]
    public async Task ServiceTasksRunTheParserQueueAnSmsAndCallAnApiThenMoveOn()
    {
        using var context = Db.Create();
        var cover = Cover(context);
        var (address, request) = Db.Listen(200, "{\"id\":7}");
        var form = Form(context, "Item", "Path", "Reply");
        var pvid = Publish(context, Bpmn("""<bpmn:startEvent id="S"/>"""
            + ServiceTask("Parse", "parserexcution", ("pattern", "Item")).Replace("</camunda:inputOutput>", Output("Path", "${path}"))
            + ServiceTask("Sms", "sms", ("mobile", "09121111111"), ("text", "hello"))
            + ServiceTask("Api", "api", ("url", address + "orders"), ("method", "POST"), ("body", """{"item":"${Item}"}""")).Replace("</camunda:inputOutput>", Output("Reply", "${Content.id}"))
            + $"""<bpmn:userTask id="U" camunda:assignee="{cover.Id}"/>"""
            + Sequence("S", "Parse") + Sequence("Parse", "Sms") + Sequence("Sms", "Api") + Sequence("Api", "U")), form);

        // All three service tasks run inside this one Execute call, before the flow stops at U.
        var flowId = Run(context, pvid, cover.Id, form, ("Item", "book"));

        Assert.Equal(new[] { "Api:Done", "Parse:Done", "S:Done", "Sms:Done", "U:NotSeen" }, States(context, flowId));
        var sms = context.Set<xSMS>().AsNoTracking().Single();
        Assert.Equal(("09121111111", "hello", SMSType.SMS), (sms.To, sms.Text, sms.Type));
        // Waits up to 10 seconds for the listener; WaitAsync throws a TimeoutException if the API
        // call never arrives.
        var received = await request.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal(("POST", "/orders"), (received.Method, received.Path));
        Assert.Contains("book", received.Body);
        // After a successful call the Api step is closed with the Accept paraph.
        Assert.Equal("Accept", Step(context, flowId, "Api").ParaphName);
        var entryId = Flow(context, flowId).EntryId;
        Assert.Equal(("book", "7"), (Entry(context, form, entryId, "Path"), Entry(context, form, entryId, "Reply")));
    }

    [Fact]
    public void APaymentTaskReachedFromAMessageMakesAnInvoiceInTheGivenProductOrderAndItsExpiryJobRejectsTheStep()
    {
        using var context = Db.Create();
        var cover = Cover(context, "09122222222");
        // The serial format "INV-{counter}" makes the first invoice "INV-1".
        var indicator = Db.Add(context, new xIndicator { Title = "invoices", Format = "INV-{counter}" });
        Db.Add(context, new xFinanceSetting { xIndicatorId = indicator.Id });
        // The ids are picked so that sorting by Guid would put ink before pen. The check by Row
        // below then shows the items follow the order of the products input.
        var pen = Db.Add(context, new xProduct { Id = Guid.Parse("ffffffff-0000-0000-0000-000000000000"), Code = "1", Title = "pen", Unit = "u", Price = 100 });
        var ink = Db.Add(context, new xProduct { Id = Guid.Parse("00000000-0000-0000-0000-00000000000f"), Title = "ink", Unit = "u", Price = 50 });
        var pvid = Publish(context, Bpmn("""<bpmn:startEvent id="S" camunda:initiator="${cover}"><bpmn:messageEventDefinition messageRef="M"/></bpmn:startEvent>"""
            + ServiceTask("Pay", "payment", ("cover", "{initiator}"), ("products", $"{pen.Id},{ink.Id}"), ("quantity", "1,2"), ("expiretime", "PT1H"))
            + """<bpmn:endEvent id="E"/>""" + Sequence("S", "Pay") + Sequence("Pay", "E"), """<bpmn:message id="M" name="buy"/>"""), Form(context, "Note"));

        // The message is matched by its name "buy", not its id M, and starts the flow.
        Assert.True(new BPMN(context).CallMessage("buy", new() { ["cover"] = cover.Id.ToString() }).IsSucced);
        var flowId = context.Set<xFlow>().AsNoTracking().Single().Id;

        var invoice = context.Set<xInvoice>().AsNoTracking().Include(a => a.xInvoiceItems).Single();
        Assert.Equal(("INV-1", 200.0, InvoiceState.Doing), (invoice.SerialNumber, invoice.TotalAmount, invoice.State));
        Assert.Equal(new[] { "pen:100", "ink:50" }, invoice.xInvoiceItems.OrderBy(a => a.Row).Select(a => $"{a.ProductTitle}:{a.UnitPrice}"));
        var sms = context.Set<xSMS>().AsNoTracking().Single();
        // The SMS is a payment lookup carrying the invoice serial as its text.
        Assert.Equal(("09122222222", "INV-1", SMSType.SMSLookup, LookupType.Payment), (sms.To, sms.Text, sms.Type, sms.LookupType));
        // The payment step stays Doing while the invoice waits to be paid.
        Assert.Equal(new[] { "Pay:Doing", "S:Done" }, States(context, flowId));

        // Runs the expiry job now instead of after PT1H.
        RunJob(context, invoice.ExpireJobId);

        Assert.Equal(InvoiceState.Expire, context.Set<xInvoice>().AsNoTracking().Single().State);
        // The expired invoice closes Pay with a Reject paraph, and the flow goes on to E and ends.
        Assert.Equal("Reject", Step(context, flowId, "Pay").ParaphName);
        Assert.True(Flow(context, flowId).IsDone);
    }

    [Fact]
    public void AnIntermediateTimerSchedulesAJobThatMovesTheFlowOn()
    {
        using var context = Db.Create();
        var pvid = Publish(context, Bpmn("""<bpmn:startEvent id="S"/><bpmn:intermediateCatchEvent id="T"><bpmn:timerEventDefinition><bpmn:timeDuration>PT1H</bpmn:timeDuration></bpmn:timerEventDefinition></bpmn:intermediateCatchEvent><bpmn:endEvent id="E"/>"""
            + Sequence("S", "T") + Sequence("T", "E")));

        var flowId = Run(context, pvid, null);
        var timer = Step(context, flowId, "T");
        Assert.Equal(xFlowStepState.Doing, timer.State);
        // Out of the shared store, picks the one scheduled job whose arguments hold this timer
        // step's id.
        var job = JobStorage.Current.GetMonitoringApi().ScheduledJobs(0, 1000).Single(a => a.Value.Job.Args.Contains(timer.Id));
        Assert.Equal("ExecuteIntermediateTimer", job.Value.Job.Method.Name);

        // Running the job early stands in for the hour passing; it closes T and carries the flow
        // to E.
        RunJob(context, job.Key);

        Assert.Equal(new[] { "E:Done", "S:Done", "T:Done" }, States(context, flowId));
        Assert.True(Flow(context, flowId).IsDone);
    }

    [Fact]
    public void ABoundaryTimerIsCancelledWithItsTaskOrEndsItAndTakesItsOwnFlow()
    {
        using var context = Db.Create();
        var cover = Cover(context);
        var pvid = Publish(context, Bpmn($"""<bpmn:startEvent id="S"/><bpmn:userTask id="U" camunda:assignee="{cover.Id}"/><bpmn:boundaryEvent id="B" attachedToRef="U"><bpmn:timerEventDefinition><bpmn:timeDuration>P1D</bpmn:timeDuration></bpmn:timerEventDefinition></bpmn:boundaryEvent><bpmn:endEvent id="Late"/><bpmn:endEvent id="E"/>"""
            + Sequence("S", "U") + Sequence("U", "E") + Sequence("B", "Late")));

        var done = Run(context, pvid, cover.Id);
        // The boundary step is created together with U, and its ParaphName holds the id of its
        // Hangfire job.
        var cancelled = Step(context, done, "B");
        Assert.True(new BPMN(context).DoneStepAndExcuteNexts(Step(context, done, "U").Id, pvid).IsSucced);
        Assert.Equal(new[] { "B:Done", "E:Done", "S:Done", "U:Done" }, States(context, done));
        Assert.True(Flow(context, done).IsDone);
        // Finishing U before the timer fires deletes the boundary timer's job.
        Assert.Equal("Deleted", JobStorage.Current.GetConnection().GetJobData(cancelled.ParaphName).State);

        var late = Run(context, pvid, cover.Id);
        var timer = Step(context, late, "B");
        // In the second flow the boundary step is a child of the U step.
        Assert.Equal((xFlowStepState.Doing, Step(context, late, "U").Id), (timer.State, timer.xParentId));
        // Firing the job closes U with a System paraph and takes the boundary's own flow to Late.
        RunJob(context, timer.ParaphName);
        Assert.Equal(new[] { "B:Done", "Late:Done", "S:Done", "U:Done" }, States(context, late));
        Assert.Equal(ParaphType.System, Step(context, late, "U").ParaphType);
        Assert.True(Flow(context, late).IsDone);
    }

    [Fact]
    public void ATerminateEndEventClosesTheOpenStepsAndTheirTimerNoLongerMovesTheFlow()
    {
        using var context = Db.Create();
        var pvid = Publish(context, Bpmn("""<bpmn:startEvent id="S"/><bpmn:parallelGateway id="G"/><bpmn:intermediateCatchEvent id="T"><bpmn:timerEventDefinition><bpmn:timeDuration>PT1H</bpmn:timeDuration></bpmn:timerEventDefinition></bpmn:intermediateCatchEvent><bpmn:endEvent id="E"/><bpmn:endEvent id="X"><bpmn:terminateEventDefinition/></bpmn:endEvent>"""
            + Sequence("S", "G") + Sequence("G", "T", Properties(("ExcutionOrder", "1"))) + Sequence("G", "X", Properties(("ExcutionOrder", "2"))) + Sequence("T", "E")));

        var flowId = Run(context, pvid, null);
        Assert.Equal(new[] { "G:Done", "S:Done", "T:Done", "X:Done" }, States(context, flowId));
        // T was closed by the terminate end, not by its timer, so its paraph type is System.
        Assert.Equal(ParaphType.System, Step(context, flowId, "T").ParaphType);
        Assert.True(Flow(context, flowId).IsDone);

        // Running the timer's job after the flow has ended leaves every step as it was.
        RunJob(context, JobStorage.Current.GetMonitoringApi().ScheduledJobs(0, 1000).Single(a => a.Value.Job.Args.Contains(Step(context, flowId, "T").Id)).Key);
        Assert.Equal(new[] { "G:Done", "S:Done", "T:Done", "X:Done" }, States(context, flowId));
    }

    [Fact]
    public async Task TheStartsJobServerRunsADueTimerAndARecurringTimerOfAClosedStepRemovesItself()
    {
        // A file database lets the contexts the job server makes in its own scopes see the same
        // rows as this test's context.
        var file = Path.Combine(Path.GetTempPath(), $"bpm-{Guid.NewGuid():N}.db");
        var services = new ServiceCollection().AddDbContext<xContext>(a => a.UseSqlite($"Data Source={file}")).BuildServiceProvider();
        using (var scope = services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<xContext>();
            context.Database.EnsureCreated();
            var cover = Cover(context);
            // timeDate is in the past, so T is due as soon as the server starts. The boundary
            // timer is a recurring cron job.
            var pvid = Publish(context, Bpmn($"""<bpmn:startEvent id="S"/><bpmn:intermediateCatchEvent id="T"><bpmn:timerEventDefinition><bpmn:timeDate>2000-01-01T00:00:00Z</bpmn:timeDate></bpmn:timerEventDefinition></bpmn:intermediateCatchEvent><bpmn:userTask id="U" camunda:assignee="{cover.Id}"/><bpmn:boundaryEvent id="B" attachedToRef="U"><bpmn:timerEventDefinition><bpmn:timeCycle>0 0 1 1 *</bpmn:timeCycle></bpmn:timerEventDefinition></bpmn:boundaryEvent><bpmn:endEvent id="E"/><bpmn:endEvent id="Late"/>"""
                + Sequence("S", "T") + Sequence("T", "U") + Sequence("U", "E") + Sequence("B", "Late")));
            var flowId = Run(context, pvid, cover.Id);

            xHangfireManager.EnsureStarted(services.GetRequiredService<IServiceScopeFactory>());
            try
            {
                // Polls for up to 10 seconds (100 × 100 ms) until B has a ParaphName, which the
                // test takes as the sign that the server ran T and the flow reached U.
                for (var i = 0; i < 100 && !Steps(context, flowId).Any(a => a.xNotation.NotationId == "B" && !string.IsNullOrEmpty(a.ParaphName)); i++)
                    await Task.Delay(100);
                Assert.Equal(new[] { "B:Doing", "S:Done", "T:Done", "U:NotSeen" }, States(context, flowId));

                // The boundary step is closed outside its task (as a terminate end does); its next run removes its job.
                var timer = Step(context, flowId, "B");
                // ExecuteUpdate writes straight to the database, so the step is closed without
                // going through U or the engine.
                context.Set<xFlowStep>().Where(a => a.Id == timer.Id).ExecuteUpdate(a => a.SetProperty(b => b.State, xFlowStepState.Done));
                // TriggerJob runs the recurring job now and returns the id of that single run,
                // which is polled until it succeeds.
                var jobId = RecurringJob.TriggerJob(timer.ParaphName);
                for (var i = 0; i < 100 && JobStorage.Current.GetConnection().GetJobData(jobId).State != "Succeeded"; i++)
                    await Task.Delay(100);
                Assert.Equal("Succeeded", JobStorage.Current.GetConnection().GetJobData(jobId).State);
                // The run that finds its step already closed removes its own recurring job.
                Assert.True(JobStorage.Current.GetConnection().GetRecurringJobs([timer.ParaphName]).Single().Removed);
            }
            finally
            {
                // In finally, so the job server never outlives the test, even when an assertion
                // fails.
                xHangfireManager.Stop();
            }
        }
        services.Dispose();
        // Pooled SQLite connections can keep the file open; clearing the pools lets File.Delete
        // remove it.
        SqliteConnection.ClearAllPools();
        File.Delete(file);
    }

    [Fact]
    public void FlowTitlesStatesAndHistoryAndProfileAccessComeFromTheDiagram()
    {
        using var context = Db.Create();
        var cover = Cover(context);
        var person = cover.xPeopleId;
        // Title and States are process-level properties. States maps a state code to its title,
        // and "{thisflow.TrackingCode}" in Title is filled from the new flow.
        var pvid = Publish(context, Bpmn(Properties(("Title", "Request {thisflow.TrackingCode}"), ("States", """{"new":"New","ok":"Approved"}"""))
            + $"""<bpmn:startEvent id="S">{Properties(("ProfileAccess", "none"))}</bpmn:startEvent><bpmn:userTask id="U" camunda:assignee="{cover.Id}">{Properties(("HistoryAccess", "initiator,managers"), ("ProfileAccess", "initiator,managers"))}</bpmn:userTask><bpmn:endEvent id="E"/>"""
            + Sequence("S", "U") + Sequence("U", "E", Properties(("SetProcessTitle", "Approved request"), ("SetProcessState", "ok")))));
        var bpmn = new BPMN(context);

        var flowId = Run(context, pvid, cover.Id);
        Assert.Equal("Request " + Flow(context, flowId).TrackingCode, Flow(context, flowId).Title);
        Assert.Equal(new Dictionary<string, string> { ["new"] = "New", ["ok"] = "Approved" }, bpmn.GetStatesOfProcess(pvid, flowId));
        var task = Step(context, flowId, "U");
        var other = Guid.NewGuid();
        // U allows initiator and managers. The same id in both places passes, another id passes
        // only with "managers" in the groups, and S, with no HistoryAccess, lets the other id in.
        Assert.Equal(new[] { true, false, true, true }, new[]
        {
            bpmn.HAHistory(task, person, person, new()),
            bpmn.HAHistory(task, person, other, new()),
            bpmn.HAHistory(task, person, other, new() { "managers" }),
            bpmn.HAHistory(Step(context, flowId, "S"), person, other, new()),
        });
        // ProfileAccess "none" on S refuses even the step's own person.
        Assert.False(bpmn.HAProfile(Step(context, flowId, "S"), person, person, new()));
        // Without "self" in the list, the step's own person is let in only as initiator or group member.
        Assert.Equal(new[] { false, true, true, false }, new[]
        {
            bpmn.HAProfile(task, other, person, new()),
            bpmn.HAProfile(task, other, person, new() { "managers" }),
            bpmn.HAProfile(task, person, person, new()),
            bpmn.HAProfile(task.xNotationId, flowId, person, other, person, new()),
        });

        Assert.True(bpmn.DoneStepAndExcuteNexts(task.Id, pvid).IsSucced);
        var flow = Flow(context, flowId);
        // StateTitle "Approved" is looked up from the States map by the code "ok".
        Assert.Equal(("Approved request", "ok", "Approved"), (flow.Title, flow.StateCode, flow.StateTitle));
    }

    [Fact]
    public void InclusiveGatewayTakesEveryFlowWhoseConditionIsTrue()
    {
        using var context = Db.Create();
        var cover = Cover(context);
        var pvid = Publish(context, Bpmn($"""<bpmn:startEvent id="S"/><bpmn:inclusiveGateway id="G"/><bpmn:userTask id="A" camunda:assignee="{cover.Id}"/><bpmn:userTask id="B" camunda:assignee="{cover.Id}"/><bpmn:userTask id="C" camunda:assignee="{cover.Id}"/>"""
            + Sequence("S", "G") + Sequence("G", "A", Condition("true")) + Sequence("G", "B", Condition("false")) + Sequence("G", "C", Condition("true"))));

        var flowId = Run(context, pvid, cover.Id);

        // Both true flows are taken at once; B, whose condition is false, gets no step.
        Assert.Equal(new[] { "A:NotSeen", "C:NotSeen", "G:Done", "S:Done" }, States(context, flowId));
    }

    [Fact]
    public void AScriptTaskWritesItsResultIntoTheForm()
    {
        using var context = Db.Create();
        var cover = Cover(context);
        var form = Form(context, "Amount", "Total");
        // $$ keeps ${Amount} as literal text and interpolates only {{cover.Id}}. With Amount 2,
        // xSum(2,3) writes "5" into Total through resultVariable.
        var pvid = Publish(context, Bpmn($$"""<bpmn:startEvent id="S"/><bpmn:scriptTask id="Sc" scriptFormat="x" camunda:resultVariable="Total"><bpmn:script>xSum(${Amount},3)</bpmn:script></bpmn:scriptTask><bpmn:userTask id="U" camunda:assignee="{{cover.Id}}"/>"""
            + Sequence("S", "Sc") + Sequence("Sc", "U")), form);

        var flowId = Run(context, pvid, cover.Id, form, ("Amount", "2"));

        Assert.Equal("5", Entry(context, form, Flow(context, flowId).EntryId, "Total"));
        Assert.Equal(new[] { "S:Done", "Sc:Done", "U:NotSeen" }, States(context, flowId));
        // The script's write to the form leaves exactly one data history row for its step.
        Assert.Single(context.Set<xFlowStepDataHistory>().AsNoTracking().Where(a => a.xFlowStepId == Step(context, flowId, "Sc").Id));
    }

    [Fact]
    public void AMessageStartsAFlowWhenCalledAndWhenAnEndEventThrowsIt()
    {
        using var context = Db.Create();
        var cover = Cover(context);
        var form = Form(context, "Subject");
        var message = """<bpmn:message id="M" name="order"/>""";
        // The receiver's message start copies the message variable subject into the form field
        // Subject through the set:Subject property.
        var receiver = Publish(context, Bpmn($"""<bpmn:startEvent id="MS"><bpmn:messageEventDefinition messageRef="M"/>{Properties(("set:Subject", "${subject}"))}</bpmn:startEvent><bpmn:userTask id="U" camunda:assignee="{cover.Id}"/>"""
            + Sequence("MS", "U"), message), form);
        // The sender's end event throws message M with subject "toner".
        var sender = Publish(context, Bpmn("""<bpmn:startEvent id="S"/><bpmn:endEvent id="E"><bpmn:messageEventDefinition messageRef="M"/>""" + Inputs(("subject", "toner")) + "</bpmn:endEvent>" + Sequence("S", "E"), message));

        // The direct call starts the first receiver flow with "printer". The sender flow's end
        // then starts a second one with "toner".
        Assert.True(new BPMN(context).CallMessage("order", new() { ["subject"] = "printer" }).IsSucced);
        var senderFlow = Run(context, sender, null);

        Assert.True(Flow(context, senderFlow).IsDone);
        // Ordered by StartOn, so the directly called flow comes first.
        var received = context.Set<xFlow>().AsNoTracking().Where(a => a.xProcessVersionId == receiver).OrderBy(a => a.StartOn).ToList();
        Assert.Equal(new[] { "printer", "toner" }, received.Select(a => Entry(context, form, a.EntryId, "Subject")));
        Assert.All(received, a => Assert.Equal(new[] { "MS:Done", "U:NotSeen" }, States(context, a.Id)));
    }

    [Fact]
    public void PublishingRegistersTheTimerStartWhoseJobStartsAFlowPerListItem()
    {
        using var context = Db.Create();
        var first = Cover(context);
        var second = Cover(context, "09123333333");
        // Each StartListItem value becomes the initiator through "{item}", so one flow is started
        // per listed cover. EstimatedTime is PT2H.
        var version = Version(context, Bpmn($$"""<bpmn:startEvent id="TS" camunda:initiator="{item}"><bpmn:timerEventDefinition><bpmn:timeCycle>0 8 * * *</bpmn:timeCycle></bpmn:timerEventDefinition>{{Properties(("StartListItem", $"{first.Id},{second.Id}"), ("EstimatedTime", "PT2H"))}}</bpmn:startEvent><bpmn:endEvent id="E"/>"""
            + Sequence("TS", "E")), Form(context, "Subject"), PublishType.Test);

        // It is switching a saved Test version to Published through Update that registers the
        // timer start.
        version.Type = PublishType.Published;
        Assert.True(version.Update(context, null!).IsSucced);

        var start = new xNotationService(context).First(a => a.xProcessVersionId == version.Id && a.NotationId == "TS");
        // The recurring job's id is the start notation's id as a string, and it runs on the
        // "timer" queue.
        var recurring = JobStorage.Current.GetConnection().GetRecurringJobs([start.Id.ToString()]).Single();
        Assert.Equal(("0 8 * * *", "timer"), (recurring.Cron, recurring.Queue));
        recurring.Job.Method.Invoke(new TimerFunctions(context), recurring.Job.Args.ToArray());

        var flows = context.Set<xFlow>().AsNoTracking().Where(a => a.xProcessVersionId == version.Id).ToList();
        Assert.Equal(new[] { first.Id, second.Id }.Order(), flows.Select(a => a.xCoverId!.Value).Order());
        // TS leads straight to E, so each flow is already done. An estimate of PT2H puts
        // EstimatedTime more than an hour ahead.
        Assert.All(flows, a => Assert.True(a.IsDone && a.EstimatedTime > DateTime.UtcNow.AddHours(1)));
    }

    [Fact]
    public void ARetryOfTheTimerStartRunsOnlyTheItemsThatFailed()
    {
        using var context = Db.Create();
        var first = Cover(context);
        var version = Version(context, Bpmn($$"""<bpmn:startEvent id="TS" camunda:initiator="{item}"><bpmn:timerEventDefinition><bpmn:timeCycle>0 8 * * *</bpmn:timeCycle></bpmn:timerEventDefinition>{{Properties(("StartListItem", $"{first.Id},nobody"), ("RetryCycle", "R3/PT1H"))}}</bpmn:startEvent><bpmn:endEvent id="E"/>"""
            + Sequence("TS", "E")), Form(context, "Subject"));
        var start = new xNotationService(context).First(a => a.xProcessVersionId == version.Id && a.NotationId == "TS");

        // "nobody" is no cover id, so that item fails and a retry is scheduled; the retry leaves the committed item alone.
        new TimerFunctions(context).CheckTimerStartEvent(start.Id, "R3/PT1H");
        // Finds the scheduled retry by its first argument, the start notation id. Job? allows
        // entries whose job data could not be loaded.
        RunJob(context, JobStorage.Current.GetMonitoringApi().ScheduledJobs(0, int.MaxValue).Single(a => a.Value.Job?.Args[0] is Guid id && id == start.Id).Key);
        // After the retry, the cover that succeeded still has exactly one flow.
        Assert.Equal(1, context.Set<xFlow>().Count(a => a.xProcessVersionId == version.Id && a.xCoverId == first.Id));
    }

    [Fact]
    public void PublishingAVersionUnpublishesTheOthersAndMovesTheirTimerStarts()
    {
        using var context = Db.Create();
        var timer = Bpmn("""<bpmn:startEvent id="TS"><bpmn:timerEventDefinition><bpmn:timeCycle>0 9 * * *</bpmn:timeCycle></bpmn:timerEventDefinition></bpmn:startEvent><bpmn:endEvent id="E"/>""" + Sequence("TS", "E"));
        var old = Version(context, timer, type: PublishType.Test);
        old.Type = PublishType.Published;
        Assert.True(old.Update(context, null!).IsSucced);
        // The new version uses the same process and form and the same diagram, but its notation
        // rows, and so its TS id, are its own.
        var next = new xProcessVersion { xProcessId = old.xProcessId, xFormId = old.xFormId, Type = PublishType.Test, ProcessDefinition = timer };
        Assert.True(new xProcessVersionService(context).Insert(next).IsSucced);
        next.Type = PublishType.Published;
        Assert.True(next.Update(context, null!).IsSucced);

        var starts = new[] { old, next }.Select(v => new xNotationService(context).First(a => a.xProcessVersionId == v.Id && a.NotationId == "TS").Id.ToString());
        // The old version's recurring job is removed and the new one's stays. The old version
        // falls back to Draft.
        Assert.Equal([true, false], JobStorage.Current.GetConnection().GetRecurringJobs(starts).Select(a => a.Removed));
        Assert.Equal(PublishType.Draft, context.Set<xProcessVersion>().AsNoTracking().Single(a => a.Id == old.Id).Type);
    }
}
