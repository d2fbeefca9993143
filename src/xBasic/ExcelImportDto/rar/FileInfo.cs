namespace xBasic.ExcelImportDto.rar;

/// <summary>
/// One entry pulled out of an uploaded archive.
/// </summary>
public class FileInfo
{
    public string FileName { get; set; } = "";
    public string FilePath { get; set; } = "";
    public long FileSize { get; set; }
    public string Extenstion { get; set; } = "";
    public byte[] extractedFileData { get; set; } = [];
}
