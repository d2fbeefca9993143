/*
 * Defines a bulletin category with an icon, description, display order and enable flag. Its items
 * and per-group permissions point back to it through xBulletinId.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Infrastructure.Bulletin
{
    [Table("tbl_ifstr_xBulletin")]
    public class xBulletin : xModel
    {
        [Display(Name = "ایکن", Order = 101)]
        public string Icon { get; set; } = string.Empty;

        [Display(Name = "توضیحات", Order = 101)]
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Order is text, so a plain string sort puts "10" before "9".
        /// </summary>
        [Display(Name = "ترتیب", Order = 101)]
        public string Order { get; set; } = string.Empty;

        [Display(Name = "فعال / غیرفعال")]
        public bool IsEnable { get; set; } = true;


        [ForeignKey("xBulletinId")] public virtual IEnumerable<xBulletinItem> xBulletinItems { get; set; }
        [ForeignKey("xBulletinId")] public virtual IEnumerable<xBulletinPermission> xBulletinPermissions { get; set; }
    }
}
