/*
 * Stores a file's metadata (title, extension, original and system names, save path, size) on top
 * of the inherited key, timestamps and removal flag. The upload object is kept off the database
 * mapping, and the raw bytes can travel in Data.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;

namespace velvoLix.Model.Basic;

public class xFile:xModel
{
    #region Attribute

    [Display(Name = "عنوان", Order = 3)]
    public string Title { get; set; } = string.Empty;

    [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
    [Display(Name = "نوع فایل", Order = 4)]
    public string Extenstion { get; set; } = "";

    [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
    [Display(Name = "نام اصلی فایل", Order = 5)]
    public string OrginalFileName { get; set; } = "";

    [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
    [Display(Name = "نام سیستمی فایل", Order = 6)]
    public string SystemFileName { get; set; } = "";

    [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
    [Display(Name = "محل ذخیره سازی", Order = 7)]
    public string SavePath { get; set; } = "";

    [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
    [Display(Name = "اندازه فایل" , Order = 8)]
    public long FileSize { get; set; }

    #endregion

    #region NotMapped

    /// <summary>
    /// Marked NotMapped, so the upload exists only on the bound object and is not stored as a
    /// column.
    /// </summary>
    [Display(Name = "انتخاب فایل", Order = 9)]
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public IFormFile? File { get; set; }

    #endregion

    #region Data

    public byte[]? Data { get; set; }

    #endregion


    #region Method

    /// <summary>
    /// For "report.final.pdf", Title becomes "report.final" and Extenstion ".pdf", with the dot
    /// kept. A name without an extension leaves Extenstion empty, which fails its Required check.
    /// </summary>
    public void setFileName(string name)
    {
        OrginalFileName = name;
        this.Title=Path.GetFileNameWithoutExtension(name);
        this.Extenstion=Path.GetExtension(name);
    }
    #endregion
}
