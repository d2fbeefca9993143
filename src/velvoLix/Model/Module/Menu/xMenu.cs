/*
 * Menu entities: xMenu holds a menu's display settings and its items, and xMenuInWebsite is a join
 * row that binds a menu to a website. A menu reaches websites in two ways: the optional xWebsiteId
 * column, and any number of xMenuInWebsite rows.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Portal;

namespace velvoLix.Model.Module.Menu
{
    [Table("tbl_mdl_xMenu")]
    public class xMenu : xModel
    {
        /// <summary>
        /// Validation fills {0} in the error message from the Display name, so Title and Icon must
        /// both be non-empty on submit.
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "آیکن")]
        public string Icon { get; set; } = string.Empty;

        [Display(Name = "توضیحات")]
        public string? Description { get; set; }

        [Display(Name = "دارای تور")]
        public bool HasTore { get; set; }

        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        /// <summary>
        /// Order holds the display position and showType the placement; neither is validated here.
        /// </summary>
        [Display(Name = "ترتیب نمایش")]
        public int Order { get; set; }

        [Display(Name = "محل نمایش")]
        public xMenuShowType showType { get; set; }

        /// <summary>
        /// Nullable, so a menu may have no owning website and rely only on xMenuInWebsite rows.
        /// </summary>
        [ForeignKey("xWebsite")]
        [Display(Name = "وب‌سایت")]
        public Guid? xWebsiteId { get; set; }

        [InverseProperty("xMenus")]
        public virtual xWebsite? xWebsite { get; set; }

        /// <summary>
        /// On a collection, ForeignKey names the key property on the dependent type, here
        /// xMenuItem.xMenuId.
        /// </summary>
        [ForeignKey("xMenuId")]
        public virtual IEnumerable<xMenuItem> xMenuItems { get; set; }

        [ForeignKey("xMenuId")]
        public virtual IEnumerable<xMenuInWebsite> xMenuInWebsites { get; set; }
    }

    /// <summary>
    /// Binds a menu to one website; a menu with no binding shows on every website.
    /// </summary>
    [Table("tbl_mdl_xMenuInWebsite")]
    public class xMenuInWebsite : xModel
    {
        [ForeignKey("xMenu")]
        public Guid xMenuId { get; set; }

        [ForeignKey("xWebsite")]
        public Guid xWebsiteId { get; set; }

        /// <summary>
        /// Both keys are non-nullable Guids, so each binding row always points at one menu and one
        /// website.
        /// </summary>
        [InverseProperty("xMenuInWebsites")]
        public virtual xMenu xMenu { get; set; }

        [InverseProperty("xMenuInWebsites")]
        public virtual xWebsite xWebsite { get; set; }
    }
}
