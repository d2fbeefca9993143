/*
 * Links a bulletin to a group in tbl_ifstr_xBulletinPermissions. Each row names one bulletin and
 * one group by required keys and carries a flag that switches the grant on or off.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Group;

namespace velvoLix.Model.Infrastructure.Bulletin
{
    [Table("tbl_ifstr_xBulletinPermissions")]
    public class xBulletinPermission : xModel
    {
        [ForeignKey("xBulletin")]
        [Display(Name = "دسته‌بندی")]
        public Guid xBulletinId { get; set; }

        [ForeignKey("xGroup")]
        [Display(Name = "گروه‌بندی")]
        public Guid xGroupId { get; set; }

        /// <summary>
        /// No initializer here, so a new row has IsEnable false until it is set.
        /// </summary>
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        [InverseProperty("xBulletinPermissions")]
        public xBulletin xBulletin { get; set; }

        [InverseProperty("xBulletinPermissions")]
        public xGroup xGroup { get; set; }
    }
}
