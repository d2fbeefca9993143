/*
 * Plain settable data holder for an outgoing HTTP request: its method, URL, header map, and an
 * optional body with its content type.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace xLogic.Security;

/// <summary>
/// درخواست در صف انتظار برای اجرای proxy
/// </summary>
public class PendingRequest
{
    public string Method { get; set; }
    public string Url { get; set; }
    public Dictionary<string, string> Headers { get; set; }
    public string? Body { get; set; }
    public string? ContentType { get; set; }
}
