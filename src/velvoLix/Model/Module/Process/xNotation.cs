/*
 * Entities that store a published process definition as rows. xNotation is one element of that
 * definition under an xProcessVersion and forms a tree through xParentId. xNotationParam rows hold
 * an element's attributes. xNotationTab attaches form tabs to an element, each with an optional
 * show condition. xNotationTabPermission then enables or disables each tab per group.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Module.Form;

namespace velvoLix.Model.Module.Process
{
    /// <summary>
    /// One element of a published BPMN definition; its attributes are xNotationParam rows and its
    /// child elements are notations with this one as parent.
    /// </summary>
    [Table("tbl_mdl_xNotation")]
    public class xNotation : xModel
    {
        [ForeignKey("xProcessVersion")]
        public Guid xProcessVersionId { get; set; }

        /// <summary>
        /// Null for a top-level element; otherwise the id of the enclosing notation in the same
        /// tree.
        /// </summary>
        [ForeignKey("xParent")]
        public Guid? xParentId { get; set; }

        /// <summary>
        /// NotationPrefix, NotationId, NotationName and NotationValue are all optional, so an
        /// element may lack any of them.
        /// </summary>
        public xNotaionType NotationType { get; set; }
        public string? NotationPrefix { get; set; }
        public string? NotationId { get; set; }
        public string? NotationName { get; set; }
        public string? NotationValue { get; set; }
        /// <summary>
        /// Holds the element's inner XML as one string, in addition to the child rows.
        /// </summary>
        public string? InnerXML { get; set; }

        /// <summary>
        /// Self-reference: xParent and xChildren are the two ends of one relation, keyed by
        /// xParentId.
        /// </summary>
        [InverseProperty("xChildren")]
        public virtual xNotation? xParent { get; set; }

        [ForeignKey("xParentId")]
        public virtual IEnumerable<xNotation> xChildren { get; set; }

        [InverseProperty("xNotations")]
        public virtual xProcessVersion xProcessVersion { get; set; }

        /// <summary>
        /// Flow steps point back at the notation they run, so a notation can have many steps across
        /// flows.
        /// </summary>
        [ForeignKey("xNotationId")]
        public virtual IEnumerable<xFlowStep> xFlowSteps { get; set; }

        [ForeignKey("xNotationId")]
        public virtual IEnumerable<xNotationParam> xNotationParams { get; set; }

        [ForeignKey("xNotationId")]
        public virtual IEnumerable<xNotationTab> xNotationTabs { get; set; }
    }

    [Table("tbl_mdl_xNotationParam")]
    public class xNotationParam : xModel
    {
        [ForeignKey("xNotation")]
        public Guid xNotationId { get; set; }

        /// <summary>
        /// Key and Value default to empty strings and are never null, while Prefix is optional.
        /// </summary>
        public string Key { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
        public string? Prefix { get; set; }

        [InverseProperty("xNotationParams")]
        public virtual xNotation xNotation { get; set; }
    }

    [Table("tbl_mdl_xNotationTab")]
    public class xNotationTab : xModel
    {
        [ForeignKey("xNotation")]
        public Guid xNotationId { get; set; }

        /// <summary>
        /// Nullable, so a tab row can exist without a linked field tab.
        /// </summary>
        [ForeignKey("xFieldTab")]
        public Guid? xFieldTabId { get; set; }

        /// <summary>
        /// ShowCondition is kept as free text; null means no condition is stored.
        /// </summary>
        [Display(Name = "شرط نمایش")]
        public string? ShowCondition { get; set; }

        [InverseProperty("xNotationTabs")]
        public virtual xNotation xNotation { get; set; }

        [InverseProperty("xNotationTabs")]
        public virtual xFieldTab? xFieldTab { get; set; }

        [ForeignKey("xNotationTabId")]
        public virtual IEnumerable<xNotationTabPermission> xNotationTabPermissions { get; set; }
    }

    [Table("tbl_mdl_xNotationTabPermission")]
    public class xNotationTabPermission : xModel
    {
        [ForeignKey("xNotationTab")]
        public Guid xNotationTabId { get; set; }

        /// <summary>
        /// A permission row ties one tab to one group, and IsEnable switches that grant on or off
        /// without deleting it.
        /// </summary>
        [ForeignKey("xGroup")]
        public Guid xGroupId { get; set; }

        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        [InverseProperty("xNotationTabPermissions")]
        public virtual xNotationTab xNotationTab { get; set; }

        [InverseProperty("xNotationTabPermissions")]
        public virtual xGroup xGroup { get; set; }
    }
}
