/*
 * Grants an xFaq entry to a group through tbl_ifstr_xFaqPermissions. Each row names one xFaq and
 * one xGroup by required keys and carries its own enable flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Group;

namespace velvoLix.Model.Infrastructure.Faq
{
    [Table("tbl_ifstr_xFaqPermissions")]
    public class xFaqPermission : xModel
    {
        [ForeignKey("xFaq")]
        [Display(Name = "دسته‌بندی")]
        public Guid xFaqId { get; set; }

        [ForeignKey("xGroup")]
        [Display(Name = "گروه‌بندی")]
        public Guid xGroupId { get; set; }

        /// <summary>
        /// Defaults to false, unlike the true default on the bulletin, gateway and wallet flags.
        /// </summary>
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        [InverseProperty("xFaqPermissions")] public xFaq xFaq { get; set; }
        [InverseProperty("xFaqPermissions")] public xGroup xGroup { get; set; }
    }
}
