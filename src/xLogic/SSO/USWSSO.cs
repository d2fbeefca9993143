/*
 * Runs an OAuth2 authorization-code sign-in against the service at xAppSettings.USW_BaseAddress,
 * using the enabled SSO_USW settings of the current website. SendRequest checks the remote
 * certificate, stores a random state in the session and returns the authorize URL. Verify then
 * takes the returned code and state, checks the state against the session, trades the code for a
 * bearer token, calls the jwks and userinfo endpoints, and hands the profile to
 * xLoginTools.LoginUSW. SendRequest must run first in the same session, or Verify rejects the
 * state.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore.Storage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Serilog.Events;
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using xBasic.Common;
using xBasic.Interface;
using xBasic.Web;
using velvoLix;
using velvoLix.Basic;
using velvoLix.Model.Portal;
using velvoLix.Model.Security;
using velvoLix.Service.Portal;
using xLogic.Security;

namespace xLogic.SSO
{
    /// <summary>
    /// Reply of /oauth2/token; property names mirror the JSON keys.
    /// </summary>
    public class OAuthResponseToken
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public int expires_in { get; set; }
    }
    public class USWSSO : ISSO
    {
        private readonly IHttpClientFactory _clientFactory;
        /// <summary>
        /// Settings row found in the constructor; Verify passes its AllowRegister flag on to the
        /// login step.
        /// </summary>
        private readonly xWebsiteAuth xwebsiteAuth;
        public string LoginUrl = "";
        public string ReturnUri = "";
        public string ClientId = "";
        public string ClientSecret = "";
        /// <summary>
        /// Throws DataException when the current website has no enabled SSO_USW settings, so an
        /// instance always holds a settings row.
        /// </summary>
        public USWSSO(xContext context, IHttpClientFactory clientFactory)
        {
            xwebsiteAuth = new xWebsiteAuthService(context).FirstOrDefault(a => a.xAuthSubType == xAuthSubType.SSO_USW && a.IsEnable && a.xWebsiteId == xApp.currentxWebsite.Id);
            if (xwebsiteAuth == null)
            {
                throw new DataException("در وب‌سایت مربوطه تنظیمی برای SSO وزارت علوم یافت نشد.");
            }
            // Null client id or secret become empty strings, so neither the URL nor the form ever
            // gets a null value.
            ClientId = xwebsiteAuth.SSOclient_id ?? "";
            ClientSecret = xwebsiteAuth.SSOclient_secret ?? "";
            // The website Url is joined with no separator, so it must end with a slash for these
            // paths to form.
            LoginUrl = xApp.currentxWebsite.Url + "jupyter/auth/usw/login";
            ReturnUri = xApp.currentxWebsite.Url + "jupyter/auth/usw/return";
            _clientFactory = clientFactory;
        }

        public xResult SendRequest(HttpContext httpContext)
        {

            // Blocks on the async check; a failed certificate check is returned as is, before the
            // session is touched.
            var SSLRes = xSSLChecker.IsSSLCertificateValidAsync(xAppSettings.USW_BaseAddress).Result;
            if (SSLRes.IsSucced == false) return SSLRes;

            // A GUID with its dashes removed, giving 32 hex characters.
            string Guidstring = Guid.NewGuid().ToString().Replace("-","");
            // Verify reads this same key; each new call overwrites it, so only the latest issued
            // state is accepted.
            httpContext.Session.SetString("loginuswstate", Guidstring);

            // Returned as the last argument of the success xResult for the caller to send the
            // browser to.
            var authUri = $"{xAppSettings.USW_BaseAddress}/oauth2/authorize?response_type=code&scope=openid profile&client_id={ClientId}&state={Guidstring}&redirect_uri={ReturnUri}";

            return new xResult(true, System.Net.HttpStatusCode.OK, "", authUri);
        }

        public xResult Verify(HttpContext httpContext, xContext context, string code, string state)
        {
            try
            {

                var SSLRes = xSSLChecker.IsSSLCertificateValidAsync(xAppSettings.USW_BaseAddress).Result;
                if (SSLRes.IsSucced == false) return SSLRes;


                string savedstate = httpContext.Session.GetString("loginuswstate");

                // A missing session value or a mismatch ends here with BadRequest, before any
                // network call.
                if (string.IsNullOrEmpty(savedstate) || savedstate != state)
                {
                    return new xResult(false, System.Net.HttpStatusCode.BadRequest, "ناموفق");
                }


                var client = _clientFactory.CreateClient();
                // The 180-second timeout applies to each of the three requests below.
                client.Timeout = TimeSpan.FromSeconds(180);

                // Token request is sent as multipart form data with the client secret in the body.
                using (var formdata = new MultipartFormDataContent())
                {
                    formdata.Add(new StringContent("authorization_code", Encoding.UTF8, "text/plain"), "grant_type");
                    formdata.Add(new StringContent(code, Encoding.UTF8, "text/plain"), "code");
                    formdata.Add(new StringContent("openid profile", Encoding.UTF8, "text/plain"), "scope");
                    formdata.Add(new StringContent(ReturnUri, Encoding.UTF8, "text/plain"), "redirect_uri");
                    formdata.Add(new StringContent(ClientId, Encoding.UTF8, "text/plain"), "client_id");
                    formdata.Add(new StringContent(ClientSecret, Encoding.UTF8, "text/plain"), "client_secret");

                    var res = client.PostAsync(xAppSettings.USW_BaseAddress + "/oauth2/token", formdata).Result;
                    if (res.IsSuccessStatusCode)
                    {

                        var tok = JsonConvert.DeserializeObject<OAuthResponseToken>(res.Content.ReadAsStringAsync().Result);

                        // Set as a default header so both later GET calls carry the bearer token.
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", tok.access_token);
                        // Only the status of the jwks call is used; a non-success stops the
                        // sign-in.
                        var jwtsres = client.GetAsync(xAppSettings.USW_BaseAddress + "/oauth2/jwks").Result;


                        if (jwtsres.IsSuccessStatusCode)
                        {



                            var pres = client.GetAsync(xAppSettings.USW_BaseAddress + "/api/v1/User/userinfo").Result;


                            if (pres.IsSuccessStatusCode)
                            {
                                var pro = JsonConvert.DeserializeObject<ProfileRequest>(pres.Content.ReadAsStringAsync().Result);
                                // The deserialized profile and the AllowRegister setting go to
                                // LoginUSW, whose result is returned unchanged.
                                return xLoginTools.LoginUSW(httpContext, context, pro, xwebsiteAuth.AllowRegister);

                            }
                            else
                            {

                                // Each failed remote call returns that call's status code and its
                                // body text as the message.
                                return new xResult(false, pres.StatusCode, pres.Content.ReadAsStringAsync().Result);
                            }
                        }
                        else
                        {
                            return new xResult(false, jwtsres.StatusCode, jwtsres.Content.ReadAsStringAsync().Result);
                        }
                    }
                    else
                    {



                        return new xResult(false, res.StatusCode, res.Content.ReadAsStringAsync().Result);


                    }

                }

            }
            catch (Exception ex)
            {
                // Rolls back a transaction still open on the context with a live connection, then
                // logs and returns 500 with the exception message.
                if (context.Database.CurrentTransaction?.GetDbTransaction().Connection != null) context.Database.CurrentTransaction.Rollback();
                xLoger.Log(LogEventLevel.Error, xLogType.USW_SSO, xResultType.Exception, ex.Message, null, null, null, null, ex);
                return new xResult(false, HttpStatusCode.InternalServerError, ex.Message);



            }
        }


    }
}
