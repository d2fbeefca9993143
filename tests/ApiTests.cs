/*
 * Starts a local listener with Db.Listen, calls CallApi against it with a PUT, a JSON body,
 * headers given as a JSON object and one attached file, then checks both what CallApi returned and
 * what the listener received.
 */
using velvoLix.Model.Basic;
using xLogic.API;

namespace tests;

public class ApiTests
{
    [Fact]
    public void CallApiSendsTheMethodHeadersBodyAndFilesTogetherAndGivesTheReply()
    {
        var (address, received) = Db.Listen(201, "{\"id\":7}");

        var reply = new APIService().CallApi(address + "orders", "PUT", """{"item":"book"}""", """{"X-Key":"k1","Content-Language":"fa"}""",
            new() { ["doc"] = new List<xFile> { new() { Data = "file-bytes"u8.ToArray(), OrginalFileName = "a.txt" } } });

        // The reply is read by property name through reflection, so the test depends only on the
        // names IsSuccess, StatusCode and Content.
        object? Get(string name) => reply.GetType().GetProperty(name)!.GetValue(reply);
        Assert.Equal((true, 201, "{\"id\":7}"), ((bool)Get("IsSuccess")!, (int)Get("StatusCode")!, (string)Get("Content")!));
        var (method, _, headers, body) = received.Result;
        Assert.Equal(("PUT", "k1", "fa"), (method, headers["X-Key"], headers["Content-Language"]));
        // The file bytes and the JSON body both show up in the one request body the listener
        // captured.
        Assert.Contains("file-bytes", body);
        Assert.Contains("book", body);
    }
}
