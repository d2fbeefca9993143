/*
 * Stores one title and value pair of a list in tbl_mdl_xListItem. Items can nest under a parent
 * item through xParentId and can carry an optional order.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Module.Form
{
    [Table("tbl_mdl_xListItem")]
    public class xListItem : xModel
    {
        [Display(Name = "لیست")]
        [ForeignKey("xList")]
        public Guid xListId { get; set; }

        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        [Display(Name = "مقدار")]
        public string Value { get; set; } = string.Empty;

        /// <summary>
        /// Null for a top-level item.
        /// </summary>
        [Display(Name = "آیتم بالادست")]
        [ForeignKey("xParent")]
        public Guid? xParentId { get; set; }

        /// <summary>
        /// Nullable, so an item may have no order, and any sorting must decide where nulls go.
        /// </summary>
        [Display(Name = "ترتیب")]
        public int? Order { get; set; }


        [InverseProperty("xChilds")]
        public virtual xListItem xParent { get; set; }

        [ForeignKey("xParentId")]
        public virtual List<xListItem> xChilds { get; set; }

        [InverseProperty("xListItems")]
        public virtual xList xList { get; set; }
    }
}
