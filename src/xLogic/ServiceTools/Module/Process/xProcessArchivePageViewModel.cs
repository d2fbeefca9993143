/*
 * Describes a process archive page: a view model holding the page title and a JSON configuration
 * string, plus the DTO shapes (options, columns, column settings and the table config) from which
 * that configuration can be built.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace xLogic.ServiceTools.Module.Process;

public sealed class xProcessArchivePageViewModel
{
    public string Title { get; init; } = "بایگانی فرایندها";

    /// <summary>
    /// رشتهٔ منبع JSON برای پیکربندی جدول بایگانی
    /// </summary>
    public string ProcessArchiveConfig { get; init; } = "{}";
}

/// <summary>
/// One selectable item, pairing a value id with its display text, used by the initial option lists
/// and flowStateOptions below.
/// </summary>
public sealed class xProcessArchiveOptionDto
{
    public string id { get; init; } = "";
    public string text { get; init; } = "";
}

public sealed class xProcessArchiveColumnDto
{
    public string data { get; init; } = "";
    public string column_name { get; init; } = "";
}

public sealed class xProcessArchiveColumnDefDto
{
    public bool searchable { get; init; }
    public bool orderable { get; init; }
    public int responsivePriority { get; init; }
    public string className { get; init; } = "";
}

/// <summary>
/// Every list starts empty rather than null, so a config built without them still carries empty
/// collections.
/// </summary>
public sealed class xProcessArchiveDataTableConfig
{
    public string table_id { get; init; } = "_process_archive";
    public string apiUrl { get; init; } = "";
    public string processOptionsUrl { get; init; } = "";
    public string requesterOptionsUrl { get; init; } = "";
    public string stateTitleOptionsUrl { get; init; } = "";
    public string initialProcessId { get; init; } = "";
    public string initialProcessText { get; init; } = "";
    public List<xProcessArchiveOptionDto> initialProcessOptions { get; init; } = [];
    public List<xProcessArchiveOptionDto> initialRequesterOptions { get; init; } = [];
    public List<xProcessArchiveOptionDto> initialStateTitleOptions { get; init; } = [];
    public List<xProcessArchiveOptionDto> flowStateOptions { get; init; } = [];
    public List<xProcessArchiveColumnDto> columns { get; init; } = [];
    public List<xProcessArchiveColumnDefDto> columnDefs { get; init; } = [];
    /// <summary>
    /// The default sort is one pair, zero-based column index 4 with direction "desc", so the fifth
    /// entry in columns is sorted descending; typed as object so any nested array can be assigned.
    /// </summary>
    public object order { get; init; } = new object[] { new object[] { 4, "desc" } };
}
