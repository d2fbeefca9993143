using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Module.Process;

namespace velvoLix.Model.Module.Form
{
    /// <summary>
    /// 
    /// 
    /// ساختار تب بندی فیلدها در ویوی فیلدها 
    /// 
    /// <see cref="xFieldInFieldTab">     </see>
    /// 
    /// </summary>
    [Table("tbl_mdl_xFieldTab")]
    public class xFieldTab : xModel
    {
        /// <summary>
        /// 
        /// کد
        /// 
        /// </summary>
        public string Code { get; set; } = string.Empty;
        /// <summary>
        /// 
        /// گروه بندی
        /// 
        /// </summary>
        [Display(Name = "گروه‌بندی")]
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// 
        /// ترتیب
        /// 
        /// </summary>
        public int Order { get; set; }


        /// <summary>
        /// These rows are the fields placed in this tab, each with its own Order. A field reaches a
        /// tab only through such a row.
        /// </summary>
        [ForeignKey("xFieldTabId")]
        public IEnumerable<xFieldInFieldTab> xFieldInFieldTabs { get; set; }





        /// <summary>
        /// 
        /// لیست نود گروهی
        /// 
        /// </summary>
        [ForeignKey("xFieldTabId")]
        public virtual IEnumerable<xNotationTab> xNotationTabs { get; set; }

    }
}
