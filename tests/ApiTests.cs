using System.Net;
using System.Net.Sockets;
using velvoLix.Model.Basic;
using xLogic.API;

namespace tests;

public class ApiTests
{
    [Fact]
    public void CallApiSendsTheMethodHeadersBodyAndFilesTogetherAndGivesTheReply()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        var received = Task.Run(() =>
        {
            var call = listener.GetContext();
            var body = new StreamReader(call.Request.InputStream).ReadToEnd();
            call.Response.StatusCode = 201;
            call.Response.OutputStream.Write("{\"id\":7}"u8);
            call.Response.Close();
            return (call.Request.HttpMethod, call.Request.Headers["X-Key"], call.Request.Headers["Content-Language"], body);
        });

        var reply = new APIService().CallApi($"http://127.0.0.1:{port}/orders", "PUT", """{"item":"book"}""", """{"X-Key":"k1","Content-Language":"fa"}""",
            new() { ["doc"] = new List<xFile> { new() { Data = "file-bytes"u8.ToArray(), OrginalFileName = "a.txt" } } });

        object? Get(string name) => reply.GetType().GetProperty(name)!.GetValue(reply);
        Assert.Equal((true, 201, "{\"id\":7}"), ((bool)Get("IsSuccess")!, (int)Get("StatusCode")!, (string)Get("Content")!));
        var (method, key, language, body) = received.Result;
        Assert.Equal(("PUT", "k1", "fa"), (method, key, language));
        Assert.Contains("file-bytes", body);
        Assert.Contains("book", body);
    }
}
