/*
 * Process-module enums: what the opening page shows, the roles a process permission grants,
 * publish state, names of BPMN 2.0 XML nodes, and the level of a change. Member numbers are
 * explicit and each enum keeps its own sequence.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace velvoLix.Model.Module.Process;



public enum xProcessOpeningPageMode
{
    /// <summary>
    /// Default (1) is labelled history and None (0) is the no-preview choice, so Default does not
    /// mean nothing is shown.
    /// </summary>
    [Display(Name = "بدون پیش‌نمایش")]
    None = 0,
    [Display(Name = "تاریخچه")]
    Default = 1,
    [Display(Name = "صفحه سفارشی")]
    Custom = 2
}


public enum xProcessPermissionType
{
    [Display(Name = "مالک")] Owner = 0,
    [Display(Name = "مسئول")] Manager = 1,
    [Display(Name = "ناظر")] Supervisor = 2,
    [Display(Name = "کاربر")] User = 3,
    [Display(Name = "فراخوانی پیام")] CallMessage = 4,
}

/// <summary>
/// With [Flags], ActivePublished 3 equals Test | Published (1 | 2), so HasFlag(Published) is true
/// for both Published and ActivePublished, and Draft 0 is the value with no flag set.
/// </summary>
[Flags]
public enum PublishType
{
    [Display(Name = "بایگانی")] Draft = 0,
    [Display(Name = "تست")] Test = 1,
    [Display(Name = "منتشر شده")] Published = 2,
    [Display(Name = "فعال")] ActivePublished = 3,
}

/// <summary>
/// Member names match BPMN XML local names as spelled in the standard, so Enum.TryParse on an
/// element's local name finds its member; numbers run 0-47 in sequence.
/// </summary>
[Flags]
public enum xNotaionType
{
    xml = 0,
    definitions = 1,
    collaboration = 2,
    participant = 3,
    process = 4,
    extensionElements = 5,
    laneSet = 6,
    lane = 7,
    flowNodeRef = 8,
    task = 9,
    incoming = 10,
    outgoing = 11,
    userTask = 12,
    exclusiveGateway = 13,
    inclusiveGateway = 14,
    endEvent = 15,
    messageEventDefinition = 16,
    startEvent = 17,
    intermediateCatchEvent = 18,
    terminateEventDefinition = 19,
    timerEventDefinition = 20,
    boundaryEvent = 21,
    sequenceFlow = 22,
    sendTask = 23,
    serviceTask = 24,
    BPMNDiagram = 25,
    BPMNPlane = 26,
    BPMNShape = 27,
    BPMNLabel = 28,
    Bounds = 29,
    BPMNEdge = 30,
    waypoint = 31,
    signalEventDefinition = 32,
    conditionExpression = 33,
    parallelGateway = 34,
    intermediateThrowEvent = 35,
    linkEventDefinition = 36,
    property = 37,
    timeDate = 38,
    timeDuration = 39,
    timeCycle = 40,
    inputParameter = 41,
    outputParameter = 42,
    inputOutput = 43,
    scriptTask = 44,
    script = 45,
    manualTask = 46,
    message=47,

}


/// <summary>
/// Numbered 0-2 so numeric comparison follows the level, e.g. mid &gt; low.
/// </summary>
public enum ChangesLevel
{
    [Display(Name = "جزئی")]low = 0,
    [Display(Name = "متوسط")]mid = 1,
    [Display(Name = "اساسی")]high = 2
}
