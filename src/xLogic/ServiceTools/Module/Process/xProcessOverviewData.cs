/*
 * Holds the data for a process overview page and a paraph summary page, built once through object
 * initializers because every property is init-only. Each string and collection defaults to an
 * empty value, so readers can skip null checks on them (Flow and Form are the exceptions). The
 * overview data and the paraph summary data each carry an xProcessHeaderViewModel, which repeats
 * the overview's title, tracking code, header items and counts.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Module.Form;

namespace xLogic.ServiceTools.Module.Process
{
    /// <summary>
    /// The HashSet properties drop duplicate ids. Init-only stops the sets from being replaced, but
    /// their contents can still be added to or cleared after construction.
    /// </summary>
    public sealed class xProcessArchiveAccessScope
    {
        public Guid PeopleId { get; init; } = Guid.Empty;
        public HashSet<Guid> PostIds { get; init; } = new();
        public HashSet<Guid> ManagedProcessIds { get; init; } = new();
    }

    public sealed class xProcessOverviewHeaderItem
    {
        public string Label { get; init; } = string.Empty;
        public string Value { get; init; } = string.Empty;
        public string IconClass { get; init; } = string.Empty;
        public string Tone { get; init; } = string.Empty;
        public bool IsWide { get; init; }
    }

    public sealed class xProcessOverviewData
    {
        /// <summary>
        /// The null! initializer only silences nullable warnings, so an instance built without
        /// setting Flow or Form holds null in them.
        /// </summary>
        public xFlow Flow { get; init; } = null!;
        public xForm Form { get; init; } = null!;
        public Guid FormId { get; init; }
        public Guid ProcessVersionId { get; init; }
        public Guid EntryId { get; init; }
        public string ProcessTitle { get; init; } = string.Empty;
        public string TrackingCode { get; init; } = string.Empty;
        public IReadOnlyList<xProcessOverviewHeaderItem> HeaderItems { get; init; } =
            new List<xProcessOverviewHeaderItem>();
        public xProcessHeaderViewModel ProcessHeader { get; init; } = new();
        /// <summary>
        /// Tabs and Steps accept any object type, so their contents get no compile-time type
        /// checking.
        /// </summary>
        public List<object> Tabs { get; init; } = new();
        public List<object> Steps { get; init; } = new();
        /// <summary>
        /// These counts are repeated in ProcessHeader, and nothing here keeps the two copies in
        /// sync, so whoever builds the object must set both.
        /// </summary>
        public int HistoryStepCount { get; init; }
        public int ParaphTextCount { get; init; }
    }

    public sealed class xProcessHeaderViewModel
    {
        public string FlowId { get; init; } = string.Empty;
        public string ProcessTitle { get; init; } = string.Empty;
        public string TrackingCode { get; init; } = string.Empty;
        public IReadOnlyList<xProcessOverviewHeaderItem> HeaderItems { get; init; } =
            new List<xProcessOverviewHeaderItem>();
        public string ActionUrl { get; init; } = string.Empty;
        public string ActiveTab { get; init; } = "overview";
        public int HistoryStepCount { get; init; }
        public int ParaphTextCount { get; init; }
        public bool CanAct { get; init; }
    }

    public sealed class xProcessParaphSummaryItem
    {
        /// <summary>
        /// The creator sets Index, and nothing here enforces that it is unique or ordered.
        /// </summary>
        public int Index { get; init; }
        public string StepTitle { get; init; } = string.Empty;
        public string ActorName { get; init; } = string.Empty;
        public string ActorPosition { get; init; } = string.Empty;
        public string ActionTitle { get; init; } = string.Empty;
        public string Paraph { get; init; } = string.Empty;
        public string ActionDate { get; init; } = string.Empty;
        public string DeadlineDate { get; init; } = string.Empty;
        /// <summary>
        /// An empty string, not null, means the item has no attachment unless the creator sets one.
        /// </summary>
        public string AttachmentFileId { get; init; } = string.Empty;
        public string AttachmentFileName { get; init; } = string.Empty;
    }

    public sealed class xProcessParaphSummaryData
    {
        public xProcessHeaderViewModel ProcessHeader { get; init; } = new();
        public IReadOnlyList<xProcessParaphSummaryItem> Items { get; init; } =
            new List<xProcessParaphSummaryItem>();
    }
}
