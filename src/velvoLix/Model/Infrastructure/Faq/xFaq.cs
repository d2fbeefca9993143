/*
 * Two FAQ entities, each mapped to its own table through Schema.Table and each extending xModel.
 * xFaq is a category that owns its questions and answers (xFaqItem) and its xFaqPermission rows.
 * Both collections are bound by an xFaqId foreign key, and InverseProperty pairs each collection
 * with the matching reference on the other side.
 */
namespace velvoLix.Model.Infrastructure.Faq
{
    [Schema.Table("tbl_ifstr_xFaq")]
    public class xFaq : velvoLix.Model.Basic.xModel
    {
        public xFaq()
        {
        }

        [Display(Name = "ایکن", Order = 101)]
        public string Icon { get; set; } = string.Empty;

        [Display(Name = "دسته‌بندی", Order = 101)]
        public string Category { get; set; } = string.Empty;

        [Display(Name = "توضیحات", Order = 101)]
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Order is a nullable string, so any text comparison of its values puts "10" before "2".
        /// </summary>
        [Display(Name = "ترتیب", Order = 101)]
        public string? Order { get; set; }

        /// <summary>
        /// Starts true, so a newly constructed category is enabled unless this is cleared.
        /// </summary>
        [Display(Name = "فعال / غیرفعال")]
        public bool IsEnable { get; set; } = true;


        [Schema.ForeignKey("xFaqId")]
        public virtual IEnumerable<xFaqItem> xFaqItems { get; set; }

        [Schema.ForeignKey("xFaqId")]
        public virtual IEnumerable<xFaqPermission> xFaqPermissions { get; set; }

    }

    [Schema.Table("tbl_ifstr_xFaqItem")]
    public class xFaqItem : velvoLix.Model.Basic.xModel
    {
        public xFaqItem()
        {
        }

        /// <summary>
        /// A non-nullable Guid, so every item must belong to exactly one xFaq.
        /// </summary>
        [Schema.ForeignKey("xFaq")]
        [Display(Name = "دسته‌بندی", Order = 10)]
        public Guid xFaqId { get; set; }

        [Display(Name = "سوال", Order = 20)]
        public string Question { get; set; }

        [Display(Name = "پاسخ", Order = 30)]
        public string Answer { get; set; }
        
        /// <summary>
        /// The file bytes are stored in the item row itself, with its display name held separately
        /// in AttachmentName.
        /// </summary>
        [Display(Name = "پیوست", Order = 30)]
        public byte[]? Attachment { get; set; }

        [Display(Name = "عنوان فایل پیوست", Order = 30)]
        public string? AttachmentName { get; set; }

        [Display(Name = "ترتیب", Order = 40)]
        public string? Order { get; set; }

        [Display(Name = "فعال / غیرفعال")]
        public bool IsEnable { get; set; } = true;

        [Schema.InverseProperty("xFaqItems")]
        public virtual xFaq xFaq { get; set; }
    }
    
}
