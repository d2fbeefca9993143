namespace xBasic.ExcelImportDto.InitioalMap;

/// <summary>
/// The base of the Excel-import page models; its callers use no member of it.
/// </summary>
public class InitioalMap_D
{
}
