/*
 * Holds one bulletin entry with a title, description and publish date. It belongs to exactly one
 * xBulletin through the required xBulletinId and is enabled by default.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Infrastructure.Bulletin
{
    [Table("tbl_ifstr_xBulletinItem")]
    public class xBulletinItem : xModel
    {
        [Display(Name = "دسته‌بندی", Order = 10)]
        [ForeignKey("xBulletin")]
        public Guid xBulletinId { get; set; }

        [Display(Name = "عنوان", Order = 20)] public string Title { get; set; }

        [Display(Name = "توضیحات", Order = 30)]
        public string Description { get; set; }

        /// <summary>
        /// Non-nullable, so every item carries a publish date, and an unset value is
        /// DateTime.MinValue.
        /// </summary>
        [Display(Name = "تاریخ انتشار", Order = 40)]
        public DateTime PublishDate { get; set; }

        [Display(Name = "فعال / غیرفعال")]
        public bool IsEnable { get; set; } = true;

        [InverseProperty("xBulletinItems")] public virtual xBulletin xBulletin { get; set; }
    }
}
