/*
 * Carries the input for a new page built from an uploaded spreadsheet, on top of InitioalMap_D's
 * members. It holds the file bytes and names, an optional archive, the target table and column
 * mapping, the sheet name, per-field titles, and form and cover ids. Only Title is marked
 * required.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using xBasic.ExcelImportDto.InitioalMap;

namespace xBasic.ExcelImportDto.GetInfo;

public class SendNewPage_D : InitioalMap_D
{

    public byte[] UploadFile_byte { get; set; }
    public byte[] RaRFile_byte { get; set; }

    public Microsoft.AspNetCore.Http.IFormFile RaRFile { get; set; }

    public string RarFileName { get; set; }
    public string UploadFileName { get; set; }

    public string Records_Table { get; set; }
    public string ExcelCol { get; set; }

    public Guid xFormId { get; set; }

    /// <summary>
    /// Validation replaces {0} in the message with the Display name.
    /// </summary>
    [Required(ErrorMessage = "لطفا {0} را وارد کنید")]
    [Display(Name = "عنوان")]
    public string Title { get; set; }

    [Display(Name = "توضسحات")]
    public string Description { get; set; }

    public Guid xCoverId { get; set; }

    public string SheetName { get; set; }

    public Dictionary<string, string> FieldsTitle { get; set; }
}
