/*
 * Defines a titled list of a module in tbl_mdl_xList. A list can have an optional parent and child
 * lists, which form a tree, and its items are xListItem rows.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Module.Basic;

namespace velvoLix.Model.Module.Form
{
    [Table("tbl_mdl_xList")]
    public class xList : xModel
    {
        [Display(Name = "ماژول")]
        [ForeignKey("xModule")]
        public Guid xModuleId { get; set; }

        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        [Display(Name = "پیکربندی")]
        public string Configuration { get; set; } = string.Empty;

        /// <summary>
        /// Null for a top-level list. Child lists store their parent's id here, and xChilds is
        /// filled from this key.
        /// </summary>
        [Display(Name = "لیست بالادست")]
        [ForeignKey("xParent")]
        public Guid? xParentId { get; set; }


        [InverseProperty("xChilds")]
        public virtual xList xParent { get; set; }

        /// <summary>
        /// A List with no initializer, so it is null until Entity Framework loads it.
        /// </summary>
        [ForeignKey("xParentId")]
        public virtual List<xList> xChilds { get; set; }

        [InverseProperty("xLists")]
        public virtual xModule xModule { get; set; }

        [ForeignKey("xListId")]
        public virtual List<xListItem> xListItems { get; set; }
    }
}
