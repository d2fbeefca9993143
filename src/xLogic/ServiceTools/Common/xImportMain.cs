/*
 * Reads a stored import job, parses its uploaded Excel sheet, and writes each data row into the
 * dynamic table of the job's form, either inserting or updating by an optional Id column. A JSON
 * map in Records_Table ties each field name to a column index and a fixed value: index -1 uses the
 * fixed value, -2 drops the field, and other values pick a cell. Cell text for list, parent,
 * report, file and bool fields is converted into stored values before the row is written and
 * linked through an xFormEntry. Failed rows are rolled back and copied, with their sheet row
 * number and error text, into an error workbook kept on the import. The job state, progress and
 * log are saved as rows pass and once more at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using xBasic;
using xBasic.Common;
using xBasic.Date;
using xBasic.ExcelImportDto.rar;
using xBasic.Interface;
using velvoLix.Basic;
using velvoLix.Model.Basic;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Module.Form;
using velvoLix.Service.Module.Basic;
using velvoLix.Service.Module.Flow;
using velvoLix.Service.Module.Form;
using xLogic.ServiceTools.Module.Form;
using FileInfo = xBasic.ExcelImportDto.rar.FileInfo;

namespace xLogic.ServiceTools.Common;

public class xImportMain
{
    /// <summary>
    /// Each service below is built fresh on this one context, so they all share its tracked changes
    /// and any transaction it holds; the rollbacks in the row loop act on that shared transaction.
    /// </summary>
    private xContext context { get; set; }
    public xImportMain(xContext context)
    {
        this.context = context;
    }
    /// <summary>
    /// Marks the job Importing, then checks the setup before reading any row. Each setup failure
    /// writes a message to log_content, sets FailedCanRetry and returns, so the job can be run
    /// again. A missing import returns without any change. Errors within a row never end the
    /// method; they are logged and the loop goes on.
    /// </summary>
    public async Task Import_To_ximportTBL(Guid importId)
    {
        // Used only when building the dropdown items of relation fields further down.
        IDateConvertor dateConvertor = new ShamsiDateConvertor();

        var import = new xImportService(this.context).GetById(importId);
        if (import == null) 
            return;
        import.State = ImportState.Importing;
        new xImportService(this.context).Update(import);
        // HasFailedRow and IsImportCancellations last for the whole run, while IsError and
        // errorMessage are reset at the start of every row.
        bool HasFailedRow = false;
        bool IsError = false;
        bool IsImportCancellations = false;
        string errorMessage = "error";
        byte[] returnExcelData = new byte[] { };
        // Counts rows already written to the error workbook; the sheet row is this count plus one,
        // because row 1 holds the headers.
        int currentInsertRow = 0;
        // Each key is a field name; the pair's Key is a column index into the row's ItemArray (or
        // -1 or -2), and its Value is the fixed text used when the index is -1.
        Dictionary<string, KeyValuePair<int, string>> columns = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, KeyValuePair<int, string>>>(import.Records_Table);
        // The Id entry is required even when it is not mapped to a column, because every row reads
        // columns["Id"].
        if (!columns.ContainsKey("Id"))
        {
            import.log_content = "ارور سرویس: ستون Id در تنظیمات یافت نشد.";
            import.State = ImportState.FailedCanRetry;
            new xImportService(this.context).Update(import);
            return;
        }
        // An empty or absent upload would leave nothing for the sheet reader, so it is refused as
        // a retryable failure.
        if (import.UploadFile_byte == null || import.UploadFile_byte.Length == 0)
        {
            import.log_content = "ارور سرویس: فایل اکسل معتبر نمی‌باشد";
            import.State = ImportState.FailedCanRetry;
            new xImportService(this.context).Update(import);
            return;
        }
        DataTable dataTable;
        try
        {
            // Any exception thrown by the reader is caught below, and its message goes into the
            // log as a retryable failure.
            dataTable = xBasic.xFile.FileExtractor.ReadExcelFiles_BySheetName(new MemoryStream(import.UploadFile_byte), import.SheetName);
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                import.log_content = "ارور سرویس: فایل اکسل دارای داده نمی‌باشد";
                import.State = ImportState.FailedCanRetry;
                new xImportService(this.context).Update(import);
                return;
            }
        }
        catch (Exception ex)
        {
            import.log_content = $"ارور سرویس: " + ex.Message;
            import.State = ImportState.FailedCanRetry;
            new xImportService(this.context).Update(import);
            return;
        }

        var Form = await new xFormService(this.context).GetByIdAsync(import.xFormId);
        if (Form == null)
        {
            import.log_content = "ارور سرویس: فرم مورد نظر یافت نشد";
            import.State = ImportState.FailedCanRetry;
            new xImportService(this.context).Update(import);
            return;
        }

        // An import into a form with no fields would write empty records, so the job stops here.
        List<xField> fields = await new xFieldService(this.context).GetFieldsByFormId(Form.Id);
        if(!fields.Any())
        {
            import.log_content = "ارور سرویس: فرم مورد نظر دارای فیلد نیست";
            import.State = ImportState.FailedCanRetry;
            new xImportService(this.context).Update(import);
            return;
        }
        List<string> excelHeader = new List<string>();

        foreach (var column in dataTable.Columns)
        {
            excelHeader.Add(column.ToString());
        }
        // The error workbook repeats the source columns between a leading row-number column and a
        // trailing error-text column, so it has two more columns than the source sheet.
        List<string> errorColumn = new List<string>( 1);
        errorColumn.Add("ردیف");
        foreach (DataColumn column in dataTable.Columns)
        {
            errorColumn.Add(column.ColumnName);
        }
        errorColumn.Add("متن خطا");

        // Holds header-only workbook bytes until the first failed row replaces them with the saved
        // contents of excelPackage.
        returnExcelData = await xBasic.xFile.FileExtractor.CreateExcelFileWithColumnsAsync(errorColumn);
        // The in-memory workbook that failed rows are written into cell by cell.
        var excelPackage = await xBasic.xFile.FileExtractor.CreateExcelFileWithColumnsAsync_ReturnExcelPackage(errorColumn);
        // Every field must appear in the map, or the whole job fails before any row is imported.
        for (int i = 0; i < fields.Count; i++)
        {
            xField field = fields[i];
            if (!columns.ContainsKey(field.Name))
            {
                import.log_content = $"ارور سرویس: ستون {field.Name} در تنظیمات یافت نشد.";
                import.State = ImportState.FailedCanRetry;
                new xImportService(this.context).Update(import);
                return;
            }

            var pare = columns[field.Name];
            // Fields mapped to -2 leave the list; the i-- makes the next pass check the field that
            // slid into slot i. Example: with fields A, B, C and B mapped to -2, B is removed at i
            // = 1, i drops to 0, and the loop's increment brings it back to 1, which now holds C.
            if (pare.Key == -2)
            {
                fields.RemoveAt(i);
                i--;
            }
        }

        import.log_content = "";
        // indes is zero-based over data rows only; the error workbook reports it as indes + 2, so
        // the first data row is reported as sheet row 2.
        for (int indes = 0; indes < dataTable.Rows.Count; indes++)
        {
            IsError = false;
            // Cleared so the message for this row does not carry text from the row before.
            errorMessage = "";
            // The user cancels by setting the stored state to Canceled, so that state is read again
            // from the database before every row. A cancel ends the loop, and IsImportCancellations
            // gives the final state.
            if (await new xImportService(this.context).AnyAsync(a => a.Id == importId && a.State == ImportState.Canceled))
            {
                IsImportCancellations = true;
                break;
            }
            try
            {
                Guid EntryId = Defaults.Guid;
                // A negative index means no Id column, so EntryId stays at its default and every
                // row is inserted as a new record.
                var pare_id = columns["Id"];
                if (pare_id.Key >= 0)
                {
                    Guid.TryParse(dataTable.Rows[indes].ItemArray[pare_id.Key].ToString(), out EntryId);
                }

                // The same field objects are reused for every row, so Value and DropDownList are
                // overwritten each time rather than built anew.
                foreach (xField field in fields)
                {
                    var pare = columns[field.Name];
                    if (pare.Key == -1)
                    {
                        field.Value = pare.Value;
                        continue;
                    }

                    // A blank or whitespace-only cell becomes an empty string; an index outside
                    // the row throws, and the catch below fails this row.
                    field.Value = dataTable.Rows[indes].ItemArray[pare.Key].ToString().Trim().IsNullOrEmpty()
                        ? ""
                        : dataTable.Rows[indes].ItemArray[pare.Key].ToString().Trim();

                    #region relation
                    // A List value that is not already a Guid is taken as comma-separated item
                    // titles, each replaced by its list item Id. Example: "Red, Blue" gives two
                    // lookups and the stored text "id1,id2". On the first missing title the field
                    // keeps its text and the row is marked as failed.
                    if (field.DataType == xFieldDataType.List && !Guid.TryParse(field.Value.ToString(), out var _) && field.Value.ToString() != "")
                    {
                        // The lambda itself sets IsError and appends to errorMessage; the loop
                        // below then copies that accumulated text back from Description.
                        Func<string, xResult> getIdFromList = (value) => {
                            
                            if(field.Relation == null){
                                IsError = true;
                                errorMessage += $"فیلد {field.Name} شامل Ralation نمی‌باشد.";
                                return new xResult(false, HttpStatusCode.InternalServerError, errorMessage, null);

                            }

                            // Guid.Parse throws when Relation is not a Guid string; the exception
                            // reaches the row catch and fails the row.
                            Guid? listId = new xListItemService(this.context).Get_Id_By_ListId_And_Title(Guid.Parse(field.Relation), value);
                            if (listId == null)
                            {
                                IsError = true;
                                errorMessage += $"لیست {field.Relation} دارای مقدار {value} نمی‌باشد.";
                                return new xResult(false, HttpStatusCode.InternalServerError, errorMessage, null);
                            }
                            else{
                                return new xResult(true, HttpStatusCode.InternalServerError, errorMessage, listId);
                            }
                        };

                        var field_value = "";
                        // Select is lazy, so each lookup runs only when the loop reaches it, and
                        // the break stops any further titles from being looked up.
                        foreach (xResult xResult in field.Value?.ToString()?.Split(",").Select(a => getIdFromList(a.Trim())) ?? Array.Empty<xResult>() )
                        {
                            if (xResult.IsSucced)
                            {
                                if (field_value != "")
                                    field_value += ",";
                                field_value += xResult.Data.ToString();
                            }
                            else
                            {
                                IsError = true;
                                errorMessage = xResult.Description;
                                break;
                            }
                        }

                        if (!IsError)
                            field.Value = field_value;
                    }

                    // For Parent fields, Relation names a table and TitleField names the column
                    // searched for each comma-separated title; a result equal to Defaults.Guid
                    // means no match.
                    if (field.DataType == xFieldDataType.Parent && !Guid.TryParse(field.Value.ToString(), out var _) && field.Value.ToString() != "")
                    {
                        Func<string, xResult> getIdFromForm = (value) => {
                            string Relation_Form_tableName = field.Relation;
                            string column_name = field.TitleField;

                            if (string.IsNullOrEmpty(Relation_Form_tableName))
                            {
                                return new xResult(false, HttpStatusCode.NotFound, $"فیلد {field.Name} شامل Ralation نمی‌باشد.");
                            }

                            Guid Relation_Form_rcrud = new xImportService(this.context)
                                .ReturnId_By_ValueInColumn(Relation_Form_tableName, column_name, value);
                            if (Relation_Form_rcrud == Defaults.Guid)
                            {
                                return new xResult(false, HttpStatusCode.NotFound,
                                    $"عنوان {value} در جدول {Relation_Form_tableName} یافت نشد.");
                            }

                            return new xResult(true, HttpStatusCode.OK, "", Relation_Form_rcrud);
                        };

                        var field_value = "";
                        foreach (xResult xResult in field.Value?.ToString()?.Split(",").Select(a => getIdFromForm(a.Trim())) ?? Array.Empty<xResult>() )
                        {
                            if (xResult.IsSucced)
                            {
                                if (field_value != "")
                                    field_value += ",";
                                field_value += xResult.Data.ToString();
                            }
                            else
                            {
                                IsError = true;
                                errorMessage = xResult.Description;
                                break;
                            }
                        }

                        if (!IsError)
                            field.Value = field_value;
                    }
                    // For Report fields, Relation holds a report Id that is first turned into a
                    // view name, and the title is then searched in that view; an empty view name
                    // fails the field.
                    if (field.DataType == xFieldDataType.Report && !Guid.TryParse(field.Value.ToString(), out var _) && field.Value.ToString() != "")
                    {
                        Func<string, xResult> getIdFromView = (value) => {
                            string Relation_Report_id = field.Relation;
                            string column_name = field.TitleField;
                            string Relation_View_name =
                                new xReportService(this.context).Get_ViewName_By_Id(Relation_Report_id);
                            if (Relation_View_name == "")
                            {
                                return new xResult(false, HttpStatusCode.NotFound,
                                    $"Relation فیلد {field.Name} یافت نشد.");
                            }

                            Guid Relation_Form_rcrud = new xImportService(this.context)
                                .ReturnId_By_ValueInColumn(Relation_View_name, column_name, value);
                            if (Relation_Form_rcrud == Defaults.Guid)
                            {
                                return new xResult(false, HttpStatusCode.NotFound,
                                    $"عنوان {value} در گزارش {Relation_View_name} یافت نشد.");
                            }

                            return new xResult(true, HttpStatusCode.OK, "", Relation_Form_rcrud);
                        };

                        var field_value = "";
                        foreach (xResult xResult in field.Value?.ToString()?.Split(",").Select(a => getIdFromView(a.Trim())) ?? Array.Empty<xResult>() )
                        {
                            if (xResult.IsSucced)
                            {
                                if (field_value != "")
                                    field_value += ",";
                                field_value += xResult.Data.ToString();
                            }
                            else
                            {
                                IsError = true;
                                errorMessage = xResult.Description;
                                break;
                            }
                        }

                        if (!IsError)
                            field.Value = field_value;
                    } 
                    #endregion
                    // Runs only when a RAR archive was uploaded with the job; the cell holds a
                    // path to an entry inside that archive.
                    if (field.DataType == xFieldDataType.File &&  (import.RaRFile_byte?.Length ??0) >0
                        && !Guid.TryParse(field.Value.ToString(), out var _) && field.Value.ToString() != "")
                    {
                        // The path is normalised to the forward slashes of the archive's entry keys,
                        // with the outer separators trimmed, so "\docs\a.pdf" becomes "docs/a.pdf".
                        var fileName = field.Value?.ToString()?.Replace("\\", "/").Trim().Trim('/').Trim() ?? "";
                        if (fileName != "")
                        {
                            FileInfo fileInfo = await xBasic.xFile.FileExtractor.ExtractFileAsync(
                                import.RaRFile_byte,
                                fileName);
                            xModuleFile module_file = new xModuleFile()
                            {
                                Data = fileInfo.extractedFileData,
                                Extenstion = fileInfo.Extenstion,
                                xFieldId = field.Id,
                                FileSize = fileInfo.FileSize,
                                OrginalFileName = fileInfo.FileName,
                                SystemFileName = fileInfo.FileName,
                                Title = fileInfo.FileName,
                                SavePath = fileInfo.FilePath
                            };
                            // Saved without committing; on success the field stores the new file
                            // record's Id in place of the path.
                            var res = await new xModuleFileService(context).InsertAsync(module_file, false);
                            if (res.IsSucced)
                            {
                                field.Value = module_file.Id;
                            }
                            else
                            {
                                // A failed file insert rolls back any open transaction and leaves
                                // the field loop, so later fields of this row are not converted.
                                if (this.context.Database.CurrentTransaction?.GetDbTransaction().Connection != null)
                                    this.context.Database.CurrentTransaction.Rollback();
                                IsError = true;
                                errorMessage += $"مقدار فیلد {field.Name} به درستی یافت نشد.";
                                break;
                            }
                        }
                    }

                    // An empty cell counts as false; other text is lowercased before matching.
                    // Example: "Yes" becomes "yes" and sets true, while "maybe" matches neither
                    // set and fails the row.
                    if (field.DataType == xFieldDataType.Bool)
                    {
                        var trueValues = new HashSet<string> { "بله", "true", "1", "yes", "+"};
                        var falseValues = new HashSet<string> { "خیر", "false", "0", "no", "-"};
                        var value = (field.Value.ToString().IsNullOrEmpty() ? "false" : field.Value.ToString()).ToLower();
                        if (trueValues.Contains(value)){
                                field.Value = true;
                            }
                        else if (falseValues.Contains(value))
                        {
                            field.Value = false;
                        }
                        else
                        {
                            IsError = true;
                            errorMessage = $"مقدار فیلد {field.Name} به درستی یافت نشد.";
                            break;
                        }
                    }
                    // Relation fields get their dropdown items for the record service, taken under
                    // the Defaults.Guid key, or an empty dictionary when GetListItems returns
                    // null.
                    if (field.DataType == xFieldDataType.List || field.DataType == xFieldDataType.Parent  || field.DataType == xFieldDataType.Report)
                    {
                        field.DropDownList = xFieldTool.GetListItems(field, dateConvertor, null, context, null, null, true)?[Defaults.Guid] ?? new Dictionary<Guid, string>();
                    }
                }

                // Stays true unless an existing record is updated; only new records get an
                // xFormEntry link below.
                bool IsInsert = true;
                if (!IsError)
                {
                    xResult? result = null;
                    // Without an Id from the sheet a new record is created, and its Id is taken
                    // from result.Data for the entry link.
                    if (EntryId == Defaults.Guid)
                    {
                        result = xDynamicFormService.Insert(this.context, Form, fields, isDraft: true, isSaveChange: false);
                        IsError = result.IsSucced == false;
                        errorMessage = result.IsSucced == false ? result.Description : "";
                        if (result.IsSucced)
                        {
                            EntryId = (Guid)result.Data;
                        }
                    }
                    else
                    {
                        // The Id is passed as a parameter; the table name comes from the form. No
                        // matching row means the record is inserted under the sheet's Id, and a
                        // match means it is updated.
                        result = xDynamicFormService.SelectSql(this.context
                                , $"SELECT Id FROM {Form.TableName} WHERE Id = @Id"
                                , new Dictionary<string, string> { { "Id", EntryId.ToString() } })
                            ;
                        if (result.IsSucced)
                        {
                            if (((DataTable)result.Data).Rows.Count == 0)
                            {
                                result = xDynamicFormService.Insert(this.context, Form, fields, EntryId,
                                    isDraft: true, isSaveChange: false);
                                IsError = result.IsSucced == false;
                                errorMessage = result.IsSucced == false ? result.Description : "";
                            }
                            else
                            {
                                result = xDynamicFormService.Update(this.context, Form, fields, EntryId,
                                    isDraft: true, isSaveChange: false);
                                IsError = result.IsSucced == false;
                                errorMessage += result.IsSucced == false ? result.Description : "";
                                IsInsert = false;
                            }
                        }
                        else
                        {
                            IsError = true;
                            errorMessage = result.Description;
                        }
                    }
                }

                // Links the new record to the import's cover and form; a failure here marks the
                // row as failed.
                if (IsInsert && !IsError)
                {
                    xResult result = new xFormEntryService(this.context).Insert(new xFormEntry()
                    {
                        EntryId = EntryId,
                        xCoverId = import.xCoverId,
                        xFormId = import.xFormId,
                    }, false);
                    IsError = result.IsSucced == false;
                    errorMessage +=
                        result.IsSucced == false ? result.Description : "";
                }
                import.Proceeding = ((((float)indes + 1) / (float)dataTable.Rows.Count) * 100);
                // A cancel made while this row was being processed is caught here; the throw makes
                // the row count as failed, so its work is rolled back, but the cancel flag keeps
                // it out of the error workbook.
                if (await new xImportService(this.context).AnyAsync(a => a.Id == importId && a.State == ImportState.Canceled))
                {
                    IsImportCancellations = true;
                    throw new System.Threading.Tasks.TaskCanceledException("ادامه ایمپورت اکسل توسط کاربر کنسل شد");
                }
            }
            catch (Exception ex)
            {
                // Any exception in the row, including the cancel throw, fails only this row and is
                // appended to its message.
                IsError = true;
                errorMessage += "\n\r" + ex.Message;
            }

            if (!IsError)
            {
                // A successful row saves the import with its new progress; if that save fails, the
                // row is treated as failed.
                var result = new xImportService(this.context).Update(import);
                if (!result.IsSucced)
                {
                    IsError = true;
                    errorMessage += "\n\r" + result.Description;
                }
            }
            else
            {
                // A failed row rolls back any open transaction on the shared context.
                if (this.context.Database.CurrentTransaction?.GetDbTransaction().Connection != null)
                    this.context.Database.CurrentTransaction.Rollback();
            }
            // HasFailedRow records only that some row failed, and it sets the final state
            // to FailedCantRetry. IsImportCancellations records the user's cancel.
            if (IsError && !IsImportCancellations)
            {
                // After each failed row, its sheet row number, original cells and error text are
                // written to the next row of the error workbook, and the whole workbook is saved
                // again to ExcelError_byte. The stored bytes therefore hold every failed row so
                // far, even if the run stops part way.
                HasFailedRow = true;
                try
                {
                    currentInsertRow += 1;

                    int currentInsertColumn = 1;
                    import.log_content += "\n\r" + errorMessage;
                    // The sheet row is currentInsertRow + 1, so the first failure lands in row 2,
                    // under the headers; columns count from 1.
                    excelPackage = await xBasic.xFile.FileExtractor.UpdateExcelCellAsync(excelPackage, currentInsertRow + 1,
                        currentInsertColumn++, (indes + 2).ToString());

                    var rowData = dataTable.Rows[indes].ItemArray;

                    foreach (var item in rowData)
                    {
                        excelPackage = await xBasic.xFile.FileExtractor.UpdateExcelCellAsync(excelPackage,
                            currentInsertRow + 1, currentInsertColumn++, item.ToString());
                    }

                    excelPackage = await xBasic.xFile.FileExtractor.UpdateExcelCellAsync(excelPackage,
                        currentInsertRow + 1, currentInsertColumn++, errorMessage);
                    using (var stream = new MemoryStream())
                    {
                        excelPackage.SaveAs(stream);
                        returnExcelData = stream.ToArray();
                    }
                    import.ExcelError_byte = returnExcelData;
                    // Any exception while writing the error workbook is swallowed, so a failure
                    // here cannot stop the remaining rows.
                    new xImportService(this.context).Update(import);
                }
                catch
                {
                }
            }
        }

        import.State = (IsImportCancellations ? ImportState.Canceled : HasFailedRow ? ImportState.FailedCantRetry : ImportState.Completed);
        import.Proceeding = IsImportCancellations ? import.Proceeding : 100;
        // The state set above prefers Canceled over FailedCantRetry over Completed. A canceled job
        // keeps the percent it reached, any other ends at 100, and this final save stores the
        // state, the progress and the log.
        new xImportService(this.context).Update(import);
    }
}
