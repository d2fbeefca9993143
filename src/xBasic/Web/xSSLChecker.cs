using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using xBasic.Common;

namespace xBasic.Web;

public static class xSSLChecker
{
    /// <summary>
    /// Connects to the server of the url and reports whether its TLS certificate validates. A url
    /// that is not https has no certificate to check and passes.
    /// </summary>
    public static async Task<xResult> IsSSLCertificateValidAsync(string url)
    {
        var uri = new Uri(url.Contains("://") ? url : "https://" + url);
        if (uri.Scheme != Uri.UriSchemeHttps)
            return new xResult(true, HttpStatusCode.OK, $"{uri.Scheme} has no certificate to check");
        try
        {
            using var client = new TcpClient();
            await client.ConnectAsync(uri.Host, uri.Port);
            SslPolicyErrors errors = SslPolicyErrors.None;
            using var ssl = new SslStream(client.GetStream(), false, (_, _, _, e) => { errors = e; return true; });
            await ssl.AuthenticateAsClientAsync(uri.Host);
            return errors == SslPolicyErrors.None
                ? new xResult(xResultDefaults.Succed)
                : new xResult(false, HttpStatusCode.BadGateway, $"The certificate of {uri.Host} is not valid: {errors}");
        }
        catch (Exception ex)
        {
            return new xResult(false, HttpStatusCode.BadGateway, $"The certificate of {uri.Host} could not be checked: {ex.Message}");
        }
    }
}
