// Stand-in for the Kavenegar SMS SDK (NuGet package "Kavenegar", not served here).
// Only the members that src/xBasic/SMS/KavenegarService.cs calls, written from that
// caller and the public REST API shape: form-urlencoded POST to {BaseAddress}/v1/{apikey}/{method}.json,
// reply {return:{status,message}, entries:[...]}; a return.status other than 200 throws.
using System.Net;
using System.Text.Json.Nodes;
using Kavenegar.Models;
using Kavenegar.Models.Enums;

namespace Kavenegar
{
    public class KavenegarApi
    {
        /// <summary>Where the REST API is; the library's settings set it.</summary>
        public static string BaseAddress { get; set; } = "https://api.kavenegar.com";

        private static readonly HttpClient client = new();
        private readonly string apikey;

        public KavenegarApi(string apikey)
        {
            this.apikey = apikey;
        }

        public SendResult Send(string sender, string receptor, string message) =>
            ToSendResult(Call("sms/send", ("receptor", receptor), ("sender", sender), ("message", message)));

        public SendResult CallMakeTTS(string message, string receptor) =>
            ToSendResult(Call("call/maketts", ("receptor", receptor), ("message", message)));

        public SendResult VerifyLookup(string receptor, string token, string token2, string token3, string token10, string token20, string template, VerifyLookupType type) =>
            ToSendResult(Call("verify/lookup", ("receptor", receptor), ("token", token), ("token2", token2), ("token3", token3),
                ("token10", token10), ("token20", token20), ("template", template), ("type", type == VerifyLookupType.Call ? "call" : "sms")));

        public StatusResult Status(string messageid)
        {
            var entry = Call("sms/status", ("messageid", messageid));
            return new StatusResult { Status = (MessageStatus)(int)entry["status"]!, Statustext = (string?)entry["statustext"] ?? "" };
        }

        private static SendResult ToSendResult(JsonNode entry) => new()
        {
            Messageid = (long)entry["messageid"]!,
            Status = (int)entry["status"]!,
            StatusText = (string?)entry["statustext"] ?? "",
            Sender = (string?)entry["sender"] ?? "",
            Cost = (int)(entry["cost"] ?? 0),
        };

        /// <summary>Posts the form and gives the first entry of the reply.</summary>
        private JsonNode Call(string method, params (string Key, string Value)[] fields)
        {
            var form = new FormUrlEncodedContent(fields.Select(a => new KeyValuePair<string, string>(a.Key, a.Value ?? "")));
            var request = new HttpRequestMessage(HttpMethod.Post, $"{BaseAddress.TrimEnd('/')}/v1/{apikey}/{method}.json") { Content = form };
            using var response = client.Send(request);
            var reply = JsonNode.Parse(response.Content.ReadAsStringAsync().Result)!;
            var status = (int)reply["return"]!["status"]!;
            if (status != 200)
                throw new HttpRequestException($"Kavenegar {status}: {reply["return"]!["message"]}", null, (HttpStatusCode)status);
            return reply["entries"]!.AsArray()[0]!;
        }
    }
}

namespace Kavenegar.Models
{
    public class SendResult
    {
        public long Messageid { get; set; }
        public int Status { get; set; }
        public string StatusText { get; set; } = "";
        public string Sender { get; set; } = "";
        public int Cost { get; set; }
    }

    public class StatusResult
    {
        public MessageStatus Status { get; set; }
        public string Statustext { get; set; } = "";
    }
}

namespace Kavenegar.Models.Enums
{
    /// <summary>The caller writes SMS and Call; the form field "type" takes "sms" or "call".</summary>
    public enum VerifyLookupType
    {
        SMS,
        Call
    }

    /// <summary>The message states of the REST API's sms/status reply.</summary>
    public enum MessageStatus
    {
        Queued = 1,
        Scheduled = 2,
        SentToOperator = 4,
        Failed = 6,
        Delivered = 10,
        Undelivered = 11,
        Canceled = 13,
        Blocked = 14,
        InvalidMessageId = 100
    }
}
