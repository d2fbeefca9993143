/*
 * Tests how xProcessVersionService numbers and publishes versions and when xProcessService may
 * delete a process. Process supplies what every version insert refers to: a module, a form on it
 * and a process. An insert derives a three-part version from ChangesLevel; publishing parses
 * ProcessDefinition into notation rows with parameter rows; and a process is deleted only when it
 * has no published version.
 */
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Module.Form;
using velvoLix.Model.Module.Process;
using velvoLix.Service.Module.Proccess;

namespace tests;

public class ProcessTests
{
    /// <summary>
    /// The BPMNDiagram element yields no notation row: the publishing test expects only the
    /// definitions, process and userTask types.
    /// </summary>
    private const string Definition = """
        <bpmn:definitions xmlns:bpmn="http://www.omg.org/spec/BPMN/20100524/MODEL" xmlns:bpmndi="http://www.omg.org/spec/BPMN/20100524/DI" id="d">
          <bpmn:process id="p" name="P"><bpmn:userTask id="t1" name="Task" /></bpmn:process>
          <bpmndi:BPMNDiagram id="diagram" />
        </bpmn:definitions>
        """;

    private static xProcess Process(velvoLix.Basic.xContext context, out xForm form)
    {
        var module = Db.Module(context);
        form = Db.Add(context, new xForm { xModuleId = module.Id, CustomJSCode = "" });
        return Db.Add(context, new xProcess { xModuleId = module.Id, Title = "p" });
    }

    [Fact]
    public void VersionNumberGrowsByChangesLevel()
    {
        using var context = Db.Create();
        var process = Process(context, out var form);
        var versions = new List<string?>();
        // On a new process: low raises the third number, mid raises the second and zeroes the
        // third, high raises the first and zeroes the rest. The sequence therefore gives 0.0.1,
        // 0.1.0, 1.0.0, 1.0.1.
        foreach (var level in new[] { ChangesLevel.low, ChangesLevel.mid, ChangesLevel.high, ChangesLevel.low })
        {
            var version = new xProcessVersion { xProcessId = process.Id, xFormId = form.Id, ChangesLevel = level };
            Assert.True(new xProcessVersionService(context).Insert(version).IsSucced);
            versions.Add(version.Version);
        }
        Assert.Equal(new[] { "0.0.1", "0.1.0", "1.0.0", "1.0.1" }, versions);

        // A draft keeps the version its caller gave, here one of two segments.
        Assert.True(new xProcessVersionService(context).Insert(new xProcessVersion { xProcessId = process.Id, xFormId = form.Id, Version = "1.0" }).IsSucced);
        // Both cases below fit counting up from the highest version, with a two-part draft read as
        // if its third number were 0. "1.0" is below 1.0.1, so low gives 1.0.2; "1.1" is above
        // 1.0.2, so low gives 1.1.1.
        var next = new xProcessVersion { xProcessId = process.Id, xFormId = form.Id, ChangesLevel = ChangesLevel.low };
        Assert.True(new xProcessVersionService(context).Insert(next).IsSucced);
        Assert.Equal("1.0.2", next.Version);
        Assert.True(new xProcessVersionService(context).Insert(new xProcessVersion { xProcessId = process.Id, xFormId = form.Id, Version = "1.1" }).IsSucced);
        next = new xProcessVersion { xProcessId = process.Id, xFormId = form.Id, ChangesLevel = ChangesLevel.low };
        Assert.True(new xProcessVersionService(context).Insert(next).IsSucced);
        Assert.Equal("1.1.1", next.Version);
    }

    [Fact]
    public void PublishingSplitsTheDefinitionIntoNotationRows()
    {
        using var context = Db.Create();
        var process = Process(context, out var form);
        var version = new xProcessVersion { xProcessId = process.Id, xFormId = form.Id, Type = PublishType.Published, ProcessDefinition = Definition };
        Assert.True(new xProcessVersionService(context).Insert(version).IsSucced);

        var notations = new xNotationService(context).Where(a => a.xProcessVersionId == version.Id).ToList();
        Assert.Equal(new[] { xNotaionType.definitions, xNotaionType.process, xNotaionType.userTask }, notations.Select(a => a.NotationType).Order());
        var task = notations.Single(a => a.NotationType == xNotaionType.userTask);
        // xParentId keeps the XML nesting: the user task's parent is the process row.
        Assert.Equal(notations.Single(a => a.NotationType == xNotaionType.process).Id, task.xParentId);
        // Each attribute of the task element becomes one parameter row, keyed by the attribute's
        // name.
        Assert.Equal(new[] { "id", "name" }, new xNotationParamService(context).Where(a => a.xNotationId == task.Id).OrderBy(a => a.Key).ToList(a => a.Key));
    }

    [Fact]
    public void DeleteIsRefusedWithAPublishedVersionAndOtherwiseTakesVersionsAndPermissions()
    {
        using var context = Db.Create();
        var published = Process(context, out var form);
        Assert.True(new xProcessVersionService(context).Insert(new xProcessVersion { xProcessId = published.Id, xFormId = form.Id, Type = PublishType.Published, ProcessDefinition = Definition }).IsSucced);
        var draft = Db.Add(context, new xProcess { xModuleId = published.xModuleId, Title = "d" });
        // The draft's version keeps the default Type and has no definition; with a permission row
        // it shows what deleting takes with it.
        Assert.True(new xProcessVersionService(context).Insert(new xProcessVersion { xProcessId = draft.Id, xFormId = form.Id }).IsSucced);
        var group = Db.Add(context, new xGroup { Title = "g" });
        Db.Add(context, new xProcessPermission { xProcessId = draft.Id, xGroupId = group.Id });

        Assert.False(new xProcessService(context).Delete(published).IsSucced);
        Assert.True(new xProcessService(context).Delete(draft).IsSucced);
        // Deleting the draft flags its versions and its permission IsRemoved instead of refusing.
        Assert.True(new xProcessVersionService(context).Where(a => a.xProcessId == draft.Id).ToList().All(a => a.IsRemoved));
        Assert.True(new xProcessPermissionService(context).First().IsRemoved);
    }
}
