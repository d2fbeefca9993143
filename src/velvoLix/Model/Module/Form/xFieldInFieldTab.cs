using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Basic;

namespace velvoLix.Model.Module.Form
{
    /// <summary>
    /// 
    /// 
    /// نمایش دهنده فیلدها در تب ها
    /// 
    /// <see cref="xField"> ساختار فیلد </see>
    /// 
    /// <see cref="xFieldTab"> ساختار تب فیلد </see>
    /// 
    /// </summary>
    [Table("tbl_mdl_xFieldInFieldTab")]
    public class xFieldInFieldTab : xModel
    {
        /// <summary>
        /// 
        /// شماره فیلد
        /// 
        /// </summary>
        [Display(Name = "xField")]
        public Guid xFieldId { get; set; }

        /// <summary>
        /// 
        /// شماره تب فیلد
        /// 
        /// </summary>
        [Display(Name = "xFieldTab")]
        public Guid xFieldTabId { get; set; }

        /// <summary>
        /// 
        /// ترتیب
        /// 
        /// </summary>
        public int Order { get; set; }


        /// <summary>
        /// Not stored. It carries the field's value for display within the tab.
        /// </summary>
        [NotMapped]
        public string Value { get; set; }
        /// <summary>
        /// Each row places one field in one tab, with Order giving its position there. It pairs
        /// with the xFieldInFieldTabs collections on both xField and xFieldTab.
        /// </summary>
        [InverseProperty("xFieldInFieldTabs")]
        public xField xField { get; set; }

        [InverseProperty("xFieldInFieldTabs")]
        public xFieldTab xFieldTab { get; set; }
    }
}
