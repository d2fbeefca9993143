/*
 * Sends one synchronous HTTP request built from strings and returns an anonymous summary of the
 * response. CallApi puts any files and JSON body fields into a single multipart form, then adds
 * JSON-encoded headers, first as request headers and otherwise on the content. One HttpClient is
 * created per service instance and reused by every call on it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using velvoLix.Model.Basic;

namespace xLogic.API;

public class APIService
{
    private readonly HttpClient _httpClient;

    public APIService()
    {
        _httpClient = new HttpClient();
    }

    /// <summary>
    /// The method string goes straight to HttpMethod, so any verb can be used. Body and headers are
    /// JSON objects of string pairs, e.g. {"lang":"en"}.
    /// </summary>
    public object CallApi(string url, string method, string body = null, string headers = null,
        Dictionary<string, List<xFile>> files = null)
    {
        using var request = new HttpRequestMessage(new HttpMethod(method), url);
        MultipartFormDataContent? multipartFormDataContent = null;

        // An empty dictionary counts as no files, so the content stays unset unless a body
        // follows.
        if (files != null && files.Any())
        {
            multipartFormDataContent = new MultipartFormDataContent();

            foreach (var item in files)
            {
                var formKey = item.Key;
                foreach (var file in item.Value)
                {
                    var byteArrayContent = new ByteArrayContent(file.Data);
                    byteArrayContent.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    // Each file becomes one part under its dictionary key, so several files can
                    // share a form name.
                    multipartFormDataContent.Add(byteArrayContent, formKey, file.OrginalFileName);
                }
            }

            request.Content = multipartFormDataContent;
        }

        // When both files and a body are given, the form fields join the files in one multipart.
        if (!string.IsNullOrEmpty(body))
        {
            multipartFormDataContent ??= new MultipartFormDataContent();
            // The body is sent as form fields, not as raw JSON; a JSON null adds no fields and
            // leaves an empty multipart.
            var bodyDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(body);
            if (bodyDict != null)
                foreach (var item in bodyDict)
                    multipartFormDataContent.Add(new StringContent(item.Value), item.Key);
            request.Content = multipartFormDataContent;
        }

        // Content headers (Content-Language, ...) go on the content; the multipart keeps its own
        // Content-Type.
        if (!string.IsNullOrEmpty(headers))
        {
            var headersDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(headers);
            // Each header is tried as a request header first. A refused header goes onto the
            // content, but it is dropped when there is no content or the content already has it.
            if (headersDict != null)
                foreach (var header in headersDict)
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null && !request.Content.Headers.Contains(header.Key))
                        request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
        }


        // Send blocks until the response arrives, and the body is read with .Result, so the call
        // is fully synchronous.
        using (var response = _httpClient.Send(request))
        {
            // Non-success status codes do not throw; callers must check IsSuccess and StatusCode.
            // ResponseHeaders is returned as an empty string.
            return new
            {
                IsSuccess = response.IsSuccessStatusCode,
                StatusCode = (int)response.StatusCode,
                Content = response.Content.ReadAsStringAsync().Result,
                ResponseHeaders = ""
            };
        }
    }
}
