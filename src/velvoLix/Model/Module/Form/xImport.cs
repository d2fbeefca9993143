/*
 * Tracks one spreadsheet import into a form as a row of tbl_mdl_xImport. The uploaded files arrive
 * as IFormFile properties that are never mapped. The byte arrays, sheet name, column and record
 * settings, state, log and progress are stored. Each import belongs to one form and one creating
 * cover.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.AspNetCore.Http;
using velvoLix.Model.Basic;
using velvoLix.Model.Cartable;
using velvoLix.Model.Module.Basic;

namespace velvoLix.Model.Module.Form
{
    [Table("tbl_mdl_xImport")]
    public class xImport : xModel
    {
        /// <summary>
        /// Lives only as long as the posting request. Only the byte arrays and names below are
        /// saved to the table.
        /// </summary>
        [NotMapped]
        public IFormFile UploadFile { get; set; }

        [NotMapped]
        public string RarFileName { get; set; } = string.Empty;

        [NotMapped]
        public IFormFile RaRFile { get; set; }

        [Display(Name = "فایل اکسل")]
        public string UploadFileName { get; set; } = string.Empty;

        [ForeignKey("xForm")]
        [Display(Name = "فرم مربوطه")]
        public Guid xFormId { get; set; }

        [ForeignKey("xCover")]
        [Display(Name = "ایجاد کننده")]
        public Guid xCoverId { get; set; }

        public byte[] UploadFile_byte { get; set; }
        public byte[] RaRFile_byte { get; set; }
        public byte[] ExcelError_byte { get; set; }
        public string SheetName { get; set; }

        [Display(Name = "وضعیت")]
        public ImportState State { get; set; }

        public string Records_Table { get; set; }
        public string Excel_col { get; set; }

        [Display(Name = "عنوان")]
        public string Title { get; set; }

        [Display(Name = "توضیحات")]
        public string Description { get; set; }
        public string log_content { get; set; }

        /// <summary>
        /// A float with no range set here and no initializer, so it is 0 on a new import.
        /// </summary>
        [Display(Name = "درصد پیشرفت")]
        public float Proceeding { get; set; }

        [InverseProperty("xImports")]
        public virtual xCover xCover { get; set; }

        [InverseProperty("xImports")]
        public virtual xForm xForm { get; set; }
    }
}
