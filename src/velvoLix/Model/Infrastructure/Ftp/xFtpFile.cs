/*
 * Stores a file share as database rows: folders form a tree, and files and group permissions hang
 * off each folder. A folder points at its parent through xParentId, and files point at their
 * folder through xFtpFolderId. The bytes of each file live in the row, not on disk.
 */
namespace velvoLix.Model.Infrastructure.Ftp
{
    [Schema.Table("tbl_ifstr_xFtpFile")]
    public class xFtpFile : velvoLix.Model.Basic.xModel
    {
        public xFtpFile()
        {
        }
        [Schema.ForeignKey("xFtpFolder")]
        [Display(Name = "پوشه")]
        public Guid xFtpFolderId { get; set; }

        [Display(Name = "عنوان نمایشی فایل")]
        public string Title { get; set; }

        [Display(Name = "فایل")]
        public byte[]? Attachment { get; set; }

        /// <summary>
        /// NotMapped, so this has no column and is null after loading until code sets it.
        /// </summary>
        [Schema.NotMapped]
        public float? AttachmentLength { get; set; }

        [Display(Name = "عنوان فایل")]
        public string? AttachmentName { get; set; }

        [Display(Name = "توضیحات")]
        public string Description { get; set; }

        /// <summary>
        /// Starts true, so new files are shown unless this is cleared.
        /// </summary>
        [Display(Name = "به کاربر نمایش‌داده شود؟")]
        public bool IsShow { get; set; } = true;

        [Schema.InverseProperty("xFtpFiles")]
        public virtual xFtpFolder xFtpFolder { get; set; }
    }

    [Schema.Table("tbl_ifstr_xFtpFolder")]
    public class xFtpFolder : velvoLix.Model.Basic.xModel
    {
        public xFtpFolder()
        {
        }

        /// <summary>
        /// Nullable, so a folder with null here has no parent and sits at the top of the tree.
        /// </summary>
        [Schema.ForeignKey("xParent")]
        [Display(Name = "فولدر بالایی")]
        public Guid? xParentId { get; set; }

        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        [Display(Name = "توضیحات")]
        public string Description { get; set; } = string.Empty;

        [Display(Name = "به کاربر نمایش‌داده شود؟")]
        public bool IsShow { get; set; } = true;

        /// <summary>
        /// Paired with xChildes below, which is keyed by the same xParentId, so one
        /// self-referencing relation gives both directions.
        /// </summary>
        [Schema.InverseProperty("xChildes")]
        public virtual xFtpFolder xParent { get; set; }

        [Schema.ForeignKey("xParentId")]
        public virtual IEnumerable<xFtpFolder> xChildes { get; set; }

        [Schema.ForeignKey("xFtpFolderId")]
        public virtual IEnumerable<xFtpFile> xFtpFiles { get; set; }

        [Schema.ForeignKey("xFtpFolderId")]
        public virtual IEnumerable<xFtpPermissions> xFtpPermissions { get; set; }
    }
}
