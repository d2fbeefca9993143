/*
 * Builds, edits and reads Excel workbooks with EPPlus, and pulls a single file out of an in-memory
 * archive with SharpCompress. The creators write a header row of names into a new Sheet1 and
 * either hand back the open package or save it to a byte array. The updaters change one cell of
 * the first worksheet, working either on saved bytes or on an open package. The readers list sheet
 * names from a file on disk or turn one sheet into a string DataTable. The methods that open or
 * create a package set EPPlus's static LicenseContext first; GetSheetNames sets NonCommercial and
 * the others set Commercial, and the last call wins for the whole process.
 */
using OfficeOpenXml;
using OfficeOpenXml.Table;
using System.Data;
using System.Text;
using SharpCompress.Archives;
using SharpCompress.Common;
using xBasic.ExcelImportDto.rar;

namespace xBasic.xFile
{
    public static class FileExtractor
    {
        /// <summary>
        /// Returns the package still open, so the caller can keep editing it, for example through
        /// the package overload of UpdateExcelCellAsync; the caller owns it and must dispose it.
        /// </summary>
        public static async Task<ExcelPackage> CreateExcelFileWithColumnsAsync_ReturnExcelPackage(List<string> columnNames)
        {
            ExcelPackage.LicenseContext = LicenseContext.Commercial;

            var package = new ExcelPackage();
            var worksheet = package.Workbook.Worksheets.Add("Sheet1");

            for (int i = 0; i < columnNames.Count; i++)
            {
                // Excel cells are 1-based, so list index i lands in column i + 1: for ["Id",
                // "Name"], A1 gets "Id" and B1 gets "Name", and an empty list leaves the sheet
                // with no cells.
                worksheet.Cells[1, i + 1].Value = columnNames[i];
            }

            return package;
        }

        public static async Task<byte[]> CreateExcelFileWithColumnsAsync(List<string> columnNames)
        {
            ExcelPackage.LicenseContext = LicenseContext.Commercial;

            using var package = new ExcelPackage();
            var worksheet = package.Workbook.Worksheets.Add("Sheet1");

            for (int i = 0; i < columnNames.Count; i++)
            {
                worksheet.Cells[1, i + 1].Value = columnNames[i];
            }

            using var stream = new MemoryStream();

            // SaveAsAsync writes the whole workbook into the stream, and ToArray copies all of its
            // bytes whatever the stream position is.
            await package.SaveAsAsync(stream);
            return stream.ToArray();
        }

        public static async Task<byte[]> CreateSampleExcelFileAsync()
        {
            ExcelPackage.LicenseContext = LicenseContext.Commercial;

            using var package = new ExcelPackage();
            var worksheet = package.Workbook.Worksheets.Add("Sheet1");

            // Fixed 2x2 content: Hello and World on row 1, Sample and Data on row 2.
            worksheet.Cells[1, 1].Value = "Hello";
            worksheet.Cells[1, 2].Value = "World";
            worksheet.Cells[2, 1].Value = "Sample";
            worksheet.Cells[2, 2].Value = "Data";

            using var stream = new MemoryStream();

            await package.SaveAsAsync(stream);
            return stream.ToArray();
        }

        public static async Task<byte[]> UpdateExcelCellAsync(byte[] fileBytes, int row, int column, string value)
        {
            ExcelPackage.LicenseContext = LicenseContext.Commercial;

            using var package = new ExcelPackage(new MemoryStream(fileBytes));
            var worksheet = package.Workbook.Worksheets[0];
            worksheet.Cells[row, column].Value = value;

            using var stream = new MemoryStream();

            await package.SaveAsAsync(stream);
            return stream.ToArray();
        }

        public static async Task<ExcelPackage> UpdateExcelCellAsync(ExcelPackage package, int row, int column, string value) 
        {
            var worksheet = package.Workbook.Worksheets[0];
            // Dimension is null on an empty sheet, and comparing an int with a null int? gives
            // false, so no padding happens then. Otherwise, with the used range ending at row 3
            // and row = 5, cells A4 and A5 are written with empty strings.
            if (row > worksheet.Dimension?.End.Row)
            {
                for (int i = worksheet.Dimension.End.Row + 1; i <= row; i++)
                {
                    worksheet.Cells[i, 1].Value = "";
                }
            }
            if (column > worksheet.Dimension?.End.Column)
            {
                // Same padding for columns along row 1: a used range ending at column C with
                // column = 5 writes empty strings to D1 and E1.
                for (int i = worksheet.Dimension.End.Column + 1; i <= column; i++)
                {
                    worksheet.Cells[1, i].Value = "";
                }
            }

            // The value is stored as a string, so numbers passed in end up as text cells.
            worksheet.Cells[row, column].Value = value;

            // Nothing is awaited here; the same package instance that came in is returned, already
            // modified.
            return await Task.FromResult(package);
        }
        

        public static List<string> GetSheetNames(string filePath)
        {
            ExcelPackage.LicenseContext = LicenseContext.NonCommercial;

            var sheetNames = new List<string>();

            // Registers the code-page encodings that .NET Core does not include by default, making
            // them available through Encoding.GetEncoding for the rest of the process.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            // FileInfo is fully qualified because the imported xBasic.ExcelImportDto.rar namespace
            // also declares a FileInfo.
            using (var package = new ExcelPackage(new System.IO.FileInfo(filePath)))
            {
                foreach (var worksheet in package.Workbook.Worksheets)
                {
                    sheetNames.Add(worksheet.Name);
                }
            }

            return sheetNames;
        }

        /// <summary>
        /// Row 1 supplies the column names, and every later row up to the used range becomes a data
        /// row, with each cell taken as its displayed text. For a used range ending at C10, the
        /// table gets 3 string columns and 9 rows. DataTable rejects a repeated header text with
        /// DuplicateNameException and gives blank headers default names such as Column1.
        /// </summary>
        public static DataTable ReadExcelFiles_BySheetName(Stream excelFile , string sheetName)
        {
            ExcelPackage.LicenseContext = LicenseContext.Commercial;
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            using (var package = new ExcelPackage(excelFile))
            {
                // Lookup is by worksheet name; a missing sheet gives null, which the next check
                // turns into an exception whose message names the sheet.
                var worksheet = package.Workbook.Worksheets[sheetName];
                if (worksheet == null)
                    throw new Exception($"شیت '{sheetName}' در فایل اکسل یافت نشد.");

                var table = new DataTable(sheetName);

                int totalColumns = worksheet.Dimension.End.Column;

                // لود هدرها
                for (int col = 1; col <= totalColumns; col++)
                {
                    string headerText = worksheet.Cells[1, col].Text;
                    table.Columns.Add(headerText, typeof(string));
                }

                // لود سطرها
                int totalRows = worksheet.Dimension.End.Row;
                for (int row = 2; row <= totalRows; row++)
                {
                    var dataRow = table.NewRow();
                    for (int col = 1; col <= totalColumns; col++)
                    {
                        string cellText = worksheet.Cells[row, col].Text;
                        dataRow[col - 1] = cellText ?? string.Empty;
                    }
                    table.Rows.Add(dataRow);
                }

                return table;
            }
        }


        /// <summary>
        /// The entry must match filePath by exact, case-sensitive comparison with its key, and
        /// directory entries are skipped. The result carries the file name, the full key, the byte
        /// count and the extension with its dot, such as ".xlsx", or an empty string if there is
        /// none.
        /// </summary>
        public static async Task<xBasic.ExcelImportDto.rar.FileInfo> ExtractFileAsync(this byte[] archiveFile , string filePath , Guid? xfieldId = null)
        {
            if (archiveFile == null || archiveFile.Length == 0)
                throw new ArgumentException("No file uploaded.");

            var fileInfo = new xBasic.ExcelImportDto.rar.FileInfo();

            // Load the archive from memory


            using var archiveStream = new MemoryStream(archiveFile);
            // ArchiveFactory.Open detects the archive format from the stream contents rather than
            // from a file name.
            using var archive = ArchiveFactory.Open(archiveStream);

            var entry = archive.Entries.FirstOrDefault(e => e.Key == filePath && !e.IsDirectory);

            if (entry == null)
                throw new FileNotFoundException("File not found in archive.");

            using var entryStream = entry.OpenEntryStream();
            using var memoryStream = new MemoryStream();
            // The entry is decompressed fully into memory, so FileSize below is the uncompressed
            // length.
            await entryStream.CopyToAsync(memoryStream);
            memoryStream.Position = 0;

            fileInfo.FileName = Path.GetFileName(entry.Key);
            fileInfo.FilePath = entry.Key;
            fileInfo.FileSize = memoryStream.Length;
            fileInfo.Extenstion = Path.GetExtension(entry.Key);
            fileInfo.extractedFileData = memoryStream.ToArray();

            return fileInfo;

        }

    }
}
