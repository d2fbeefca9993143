/*
 * Data-access service for process versions. Before an insert it numbers the version from recent
 * versions of the same process, according to its ChangesLevel. On insert of a Test or Published
 * version it parses ProcessDefinition as XML and stores each element as an xNotation, with its
 * attributes as xNotationParam rows and its child elements linked through xParentId. Only Draft
 * versions can be deleted, and updates do nothing extra. Each hook has a sync and an async twin
 * that must stay alike, and the notations field is per-instance state reset at the start of each
 * insert.
 */
using Microsoft.EntityFrameworkCore.Storage;
using Newtonsoft.Json;
using Serilog.Events;
using System.Diagnostics;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;
using velvoLix.Basic;
using velvoLix.Model.Module.Process;

namespace velvoLix.Service.Module.Proccess
{
    public class xProcessVersionService : xModelManager<xProcessVersion>
    {
        /// <summary>
        /// Holds the userTask notations met during the current insert's parse. OnInsert sets it to
        /// null and Deserialize creates it on first use, so it holds only the latest insert's
        /// tasks.
        /// </summary>
        private List<xNotation>? notations;

        public xProcessVersionService(xContext _context) : base(_context)
        {
        }

        /// <summary>
        /// Walks one element and its subtree depth-first, parent before children. Every notation
        /// gets vid, and each child gets this element's notation Id as its parent. The first
        /// failing insert is returned, and later elements are left unparsed.
        /// </summary>
        private xBasic.Common.xResult Deserialize(XElement element, Guid vid, Guid? pid, IDbContextTransaction transaction)
        {
            notations ??= new List<xNotation>();
            // Elements with the bpmndi, dc or di prefix are dropped together with their whole
            // subtree; an element with no prefix yields null here and is kept.
            if (new[] { "bpmndi", "dc", "di" }.Contains(element.GetPrefixOfNamespace(element.Name.Namespace)))
                return new();
            // An element name that is not an xNotaionType member leaves notationType at the enum's
            // default value, and the element is still stored.
            Enum.TryParse(element.Name.LocalName, out Model.Module.Process.xNotaionType notationType);
            // InnerXML joins the raw child nodes, text included, while NotationValue is all
            // descendant text. The id and name attributes are matched by local name in any
            // namespace and become "" when absent.
            var notation = new xNotation
            {
                NotationType = notationType,
                NotationPrefix = element.GetPrefixOfNamespace(element.Name.Namespace),
                InnerXML = string.Join("", element.Nodes().Select(a => a.ToString())),
                xProcessVersionId = vid,
                xParentId = pid,
                NotationValue = element.Value,
                NotationId = element.Attributes().FirstOrDefault(a => a.Name.LocalName == "id")?.Value ?? "",
                NotationName = element.Attributes().FirstOrDefault(a => a.Name.LocalName == "name")?.Value ?? "",
            };
            if (notation.NotationType == xNotaionType.userTask)
                notations.Add(notation);
            // The notation is inserted before its params and children because they reference notation.Id.
            var r = new xNotationService(context).Insert(notation, isSaveChange: false, transaction: transaction);
            if (r.IsSucced == false)
                return r;
            // element.Attributes() also yields xmlns declarations, so those are stored as params
            // too. Each param links to its notation through notation.Id.
            foreach (var attrivute in element.Attributes())
            {
                r = new xNotationParamService(context).Insert(new()
                {
                    Key = attrivute.Name.LocalName,
                    Value = attrivute.Value,
                    Prefix = element.GetPrefixOfNamespace(attrivute.Name.Namespace),
                    xNotationId = notation.Id
                }, isSaveChange: false, transaction: transaction);
                if (r.IsSucced == false)
                    return r;
            }
            foreach (var sub in element.Elements())
            {
                r = Deserialize(sub, vid, notation.Id, transaction);
                if (r.IsSucced == false)
                    return r;
            }
            return new();
        }

        protected override xBasic.Common.xResult OnBeforeInsert(xProcessVersion t, IDbContextTransaction transaction)
        {
            // Test and Published versions are always renumbered, even when a Version was given; a
            // Draft keeps a given Version and is numbered only when it has none.
            if (t.Type == PublishType.Test || t.Type == PublishType.Published || t.Version == null)
            {
                // Only other versions of the same process are read, ordered newest first by
                // CreatedOn and cut by Top(10). The highest of these by CompareVersions is the
                // base; with none, or none holding a Version, the base is 0.0.0.
                var version = new xProcessVersionService(context).Where(a => a.xProcessId == t.xProcessId && a.Id != t.Id)
                    .OrderByDescending(a => a.CreatedOn)
                    .Top(10)
                    .ToList()
                    .MaxBy(a => a.Version, new CompareVersions())?.Version?.Split(".") ?? "0.0.0".Split(".");
                // A version of fewer segments (a draft's own, such as 1.2) gets its missing ones as 0.
                version = [.. version, .. Enumerable.Repeat("0", Math.Max(0, 3 - version.Length))];
                // From a base of 1.2.9, low gives 1.2.010, mid gives 1.3.0 and high gives 2.0.0; a
                // level outside these three keeps the base as it is. A non-numeric segment makes
                // Convert.ToInt32 throw.
                switch (t.ChangesLevel)
                {
                    case ChangesLevel.low:
                        var patch = Convert.ToInt32(version[2]) + 1;
                        // Patch numbers of 10 and above get a leading zero, so 10 is written as
                        // "010". Convert.ToInt32 reads "010" back as 10 and CompareVersions ranks
                        // it numerically, so the next low change gives 1.2.011.
                        version[2] = patch < 10 ? patch.ToString() : "0" + patch;
                        break;
                    case ChangesLevel.mid:
                        version[1] = (Convert.ToInt32(version[1]) + 1).ToString();
                        version[2] = "0";
                        break;
                    case ChangesLevel.high:
                        version[0] = (Convert.ToInt32(version[0]) + 1).ToString();
                        version[1] = "0";
                        version[2] = "0";
                        break;
                }
                t.Version = string.Join(".", version);
            }
            return new();
        }

        protected override xBasic.Common.xResult OnInsert(xProcessVersion t, IDbContextTransaction transaction)
        {
            // Cleared so that userTask notations from an earlier insert on this instance are not
            // mixed in.
            notations = null;
            switch (t.Type)
            {
                // Only Test and Published versions get notations; a Draft's ProcessDefinition is
                // stored without being parsed.
                case PublishType.Test:
                case PublishType.Published:
                    // A malformed or null ProcessDefinition makes XDocument.Parse throw rather
                    // than return a failed result. A document has a single root element, so the
                    // loop runs once, with t.Id as the version every notation points to.
                    var doc = XDocument.Parse(t.ProcessDefinition);
                    foreach (var element in doc.Elements())
                    {
                        var r = Deserialize(element, t.Id, null, transaction);
                        if (r.IsSucced == false)
                            return r;
                    }
                    break;
            }

            return new();
        }

        /// <summary>
        /// Async twin of Deserialize with awaited inserts; the two must store the same rows.
        /// </summary>
        private async Task<xBasic.Common.xResult> DeserializeAsync(XElement element, Guid vid, Guid? pid, IDbContextTransaction transaction)
        {
            notations ??= new List<xNotation>();
            if (new[] { "bpmndi", "dc", "di" }.Contains(element.GetPrefixOfNamespace(element.Name.Namespace)))
                return new();
            Enum.TryParse(element.Name.LocalName, out Model.Module.Process.xNotaionType notationType);
            var notation = new xNotation
            {
                NotationType = notationType,
                NotationPrefix = element.GetPrefixOfNamespace(element.Name.Namespace),
                InnerXML = string.Join("", element.Nodes().Select(a => a.ToString())),
                xProcessVersionId = vid,
                xParentId = pid,
                NotationValue = element.Value,
                NotationId = element.Attributes().FirstOrDefault(a => a.Name.LocalName == "id")?.Value ?? "",
                NotationName = element.Attributes().FirstOrDefault(a => a.Name.LocalName == "name")?.Value ?? "",
            };
            if (notation.NotationType == xNotaionType.userTask)
                notations.Add(notation);
            var r = await new xNotationService(context).InsertAsync(notation, isSaveChange: false, transaction: transaction);
            if (r.IsSucced == false)
                return r;
            foreach (var attrivute in element.Attributes())
            {
                r = await new xNotationParamService(context).InsertAsync(new()
                {
                    Key = attrivute.Name.LocalName,
                    Value = attrivute.Value,
                    Prefix = element.GetPrefixOfNamespace(attrivute.Name.Namespace),
                    xNotationId = notation.Id
                }, isSaveChange: false, transaction: transaction);
                if (r.IsSucced == false)
                    return r;
            }
            foreach (var sub in element.Elements())
            {
                r = await DeserializeAsync(sub, vid, notation.Id, transaction);
                if (r.IsSucced == false)
                    return r;
            }
            return new();
        }

        /// <summary>
        /// Async twin of OnBeforeInsert. Changing the numbering in one without the other would give
        /// sync and async inserts different versions.
        /// </summary>
        protected override async Task<xBasic.Common.xResult> OnBeforeInsertAsync(xProcessVersion t, IDbContextTransaction transaction)
        {
            if (t.Type == PublishType.Test || t.Type == PublishType.Published || t.Version == null)
            {
                var version = (await new xProcessVersionService(context).Where(a => a.xProcessId == t.xProcessId && a.Id != t.Id)
                    .OrderByDescending(a => a.CreatedOn)
                    .Top(10)
                    .ToListAsync())
                    .MaxBy(a => a.Version, new CompareVersions())?.Version?.Split(".") ?? "0.0.0".Split(".");
                version = [.. version, .. Enumerable.Repeat("0", Math.Max(0, 3 - version.Length))];
                switch (t.ChangesLevel)
                {
                    case ChangesLevel.low:
                        var patch = Convert.ToInt32(version[2]) + 1;
                        version[2] = patch < 10 ? patch.ToString() : "0" + patch;
                        break;
                    case ChangesLevel.mid:
                        version[1] = (Convert.ToInt32(version[1]) + 1).ToString();
                        version[2] = "0";
                        break;
                    case ChangesLevel.high:
                        version[0] = (Convert.ToInt32(version[0]) + 1).ToString();
                        version[1] = "0";
                        version[2] = "0";
                        break;
                }
                t.Version = string.Join(".", version);
            }
            return new();
        }

        /// <summary>
        /// Async twin of OnInsert, including the reset of notations.
        /// </summary>
        protected override async Task<xBasic.Common.xResult> OnInsertAsync(xProcessVersion t, IDbContextTransaction transaction)
        {
            notations = null;
            switch (t.Type)
            {
                case PublishType.Test:
                case PublishType.Published:
                    var doc = XDocument.Parse(t.ProcessDefinition);
                    foreach (var element in doc.Elements())
                    {
                        var r = await DeserializeAsync(element, t.Id, null, transaction);
                        if (r.IsSucced == false)
                            return r;
                    }
                    break;
            }
            return new();
        }

        /// <summary>
        /// An update re-parses nothing, so the notations stored at insert stay as they were even if
        /// ProcessDefinition changes.
        /// </summary>
        protected override xBasic.Common.xResult OnUpdate(xProcessVersion t, IDbContextTransaction transaction)
        {
            return new();
        }

        protected override async Task<xBasic.Common.xResult> OnUpdateAsync(xProcessVersion t, IDbContextTransaction transaction)
        {
            return new();
        }

        /// <summary>
        /// Only Draft versions may be deleted. Any other type returns a failed result with status
        /// 500 and a Persian message, which xProcessService hands back when deleting a whole
        /// process.
        /// </summary>
        protected override xBasic.Common.xResult OnDelete(xProcessVersion t, IDbContextTransaction transaction)
        {
            if (t.Type == PublishType.Draft)
                return new();
            return new(false, HttpStatusCode.InternalServerError, "نمی‌توان ورژن فرایند را حذف کند.");
        }

        /// <summary>
        /// Same Draft-only rule as OnDelete; the two must agree.
        /// </summary>
        protected override async Task<xBasic.Common.xResult> OnDeleteAsync(xProcessVersion t, IDbContextTransaction transaction)
        {
            if (t.Type == PublishType.Draft)
                return new();
            return new(false, HttpStatusCode.InternalServerError, "نمی‌توان ورژن فرایند را حذف کند.");
        }
    }
}
