/*
 * Sends one SMS through an HTTP panel API and later reads its delivery state, writing the results
 * back onto the xSMS object passed in. Both Send and Status first check the SSL certificate of the
 * configured base address and return that check's result if it fails. Both block on .Result for
 * every async call, send an apikey header, and treat a JSON body whose code field is "200" as
 * success. Status needs the MessageId that a successful Send stores on the SMS.
 */
using Microsoft.IdentityModel.Tokens;
using System.Net;
using System.Text;
using xBasic.Common;
using xBasic.Web;
using velvoLix;
using velvoLix.Basic;
using velvoLix.Interface;
using velvoLix.Model.Common;

namespace xBasic.SMS
{
    public class IPPanelService : ISMSService
    {
        /// <summary>
        /// Returns a success result whenever the request completes, even when the panel rejects the
        /// message; the real outcome is on SMS.IsSend, Status and StatusDescription. Only a failed
        /// SSL check or an exception gives a failing result.
        /// </summary>
        public xBasic.Common.xResult Send(velvoLix.Model.Common.xSMS SMS)
        {
            xBasic.Common.xResult ret;

            try
            {
                #region Check SSL

                ret = xBasic.Web.xSSLChecker.IsSSLCertificateValidAsync(xAppSettings.IPPanel_BaseAddress).Result;

                if (!ret.IsSucced)
                    return ret;

                #endregion

                var message = SMS.Text;

                if (SMS.Type == SMSType.SMSLookup)
                {
                    // Lookup messages use a template chosen by LookupType, falling back to the
                    // template carried on the SMS itself.
                    var template =
                        (SMS.LookupType == LookupType.Notification) ? xAppSettings.SMSPanel_Template_Notification :
                        (SMS.LookupType == LookupType.Login) ? xAppSettings.SMSPanel_Template_LoginCode :
                        (SMS.LookupType == LookupType.Payment) ? xAppSettings.SMSPanel_Template_Payment :
                        SMS.Template;

                    // A null template becomes the literal "NA", which holds no tokens, so "NA"
                    // itself is sent.
                    template ??= "NA";

                    if (!template.IsNullOrEmpty())
                    {
                        var tokenValues = message.Split(',');  // فرض بر این است که مقادیر با کاما جدا شده‌اند

                        // Replaces @token1, @token2 and so on in order, stopping at the first
                        // index the template lacks. For example, "Code @token1 valid @token2 min"
                        // with text "4821, 5" gives "Code 4821 valid 5 min". If the template names
                        // more tokens than the text holds, indexing throws and the catch records a
                        // failed try.
                        for (int i = 1; template.Contains($"@token{i}"); i++)
                        {
                            template = template.Replace($"@token{i}", tokenValues[i - 1].Trim());
                        }
                    }

                    message = template;
                }



                using var httpClient = new System.Net.Http.HttpClient();
                httpClient.DefaultRequestHeaders.Add("apikey", xAppSettings.SMSPanel_ApiKey);
                using var content = new System.Net.Http.StringContent(
                    Newtonsoft.Json.JsonConvert.SerializeObject(
                        new
                        {
                            recipients = new System.Collections.Generic.List<string>() { SMS.To },
                            sender = xAppSettings.SMSPanel_LineNumber,
                            message = message
                        }
                    ), Encoding.UTF8, "application/json"
                );
                using var httpResponse =
                    httpClient
                    .PostAsync(xAppSettings.IPPanel_BaseAddress + "/api/v1/sms/send/webservice/single", content)
                    .Result;


                var responseString = httpResponse.Content.ReadAsStringAsync().Result;
                dynamic _rsp =
                    Newtonsoft.Json.JsonConvert.DeserializeObject(responseString);

                // Success is judged by the code field in the JSON body, not by the HTTP status. A
                // null body falls back to "500" and counts as a failure.
                if ((_rsp?.code.ToString() ?? "500") == "200")
                {
                    SMS.IsSend = true;
                    SMS.SentDate = DateTime.UtcNow;
                    SMS.MessageId = _rsp.data.message_id.ToString();
                    SMS.Status = (int)_rsp.code;
                    SMS.StatusDescription = _rsp.status.ToString();
                }
                else
                {
                    // An empty reply is recorded with the HTTP status, so the try is counted once.
                    SMS.IsSend = false;
                    SMS.NumberOfTry++;
                    SMS.Status = _rsp == null ? (int)httpResponse.StatusCode : (int)_rsp.code;
                    SMS.StatusDescription = _rsp == null ? responseString : (_rsp.status.ToString() + " - " + _rsp.errorMessage);
                }

                // Reached after both the accepted and the rejected branch, so the caller must read
                // the SMS fields to know the outcome.
                ret = new xBasic.Common.xResult();
            }
            catch (Exception ex)
            {

                // NumberOfTry grows here as on a rejected send. Status keeps its previous value.
                SMS.IsSend = false;
                SMS.NumberOfTry++;
                SMS.StatusDescription = ex.Message;

                velvoLix.xLoger.Log(Serilog.Events.LogEventLevel.Error, velvoLix.Model.Security.xLogType.Error, velvoLix.Model.Security.xResultType.Exception, "خطا در ارسال پیامک", null, null, null, null, ex);
                ret = new xResult(false, HttpStatusCode.InternalServerError, "خطا در ارسال پیامک");

            }

            return ret;
        }

        public xResult Status(xSMS sMS)
        {
            xBasic.Common.xResult ret;

            try
            {
                #region Check SSL

                ret = xBasic.Web.xSSLChecker.IsSSLCertificateValidAsync(xAppSettings.IPPanel_BaseAddress).Result;

                if (!ret.IsSucced)
                    return ret;

                #endregion

                // per_page=1 asks for a single recipient, which is why only deliveries[0] is read
                // below.
                string apiUrl = $"{xAppSettings.IPPanel_BaseAddress}/api/v1/sms/message/show-recipient/message-id/{sMS.MessageId}?page=1&per_page=1";

                using var httpClient = new System.Net.Http.HttpClient
                {
                    DefaultRequestHeaders = { { "apikey", xAppSettings.SMSPanel_ApiKey } }
                };
                using var httpResponse =
                    httpClient
                    .GetAsync(apiUrl)
                    .Result;

                var responseString = httpResponse.Content.ReadAsStringAsync().Result;
                dynamic _rsp =
                    Newtonsoft.Json.JsonConvert.DeserializeObject(responseString);

                if ((_rsp?.code.ToString() ?? "500") == "200")
                {
                    sMS.DeliveryStateDescription = _rsp?.message ?? "";
                    sMS.DeliveryState = _rsp?.data.deliveries[0].status.ToString() ?? "";
                    // A delivery status above 1 counts as delivered, so 2 gives true and 1 gives
                    // false.
                    sMS.Delivered = (int)(_rsp?.data.deliveries[0].status) > 1;
                    sMS.Sender = _rsp?.data.deliveries[0].send_number.ToString() ?? "";
                    // Price is cast to int, and a missing data object gives a cost of 0.
                    sMS.Cost = (int)(_rsp?.data?.deliveries[0].price ?? 0);

                    ret = new xResult();
                }
                else
                {
                    // The error text comes from the msg field, not the errorMessage field that
                    // Send reads, and is empty when msg is absent.
                    ret = new xResult(false, HttpStatusCode.InternalServerError, _rsp?.msg ?? "");
                }
            }
            catch (Exception ex)
            {
                // Unlike Send, a failure here never changes NumberOfTry. Fields set before the
                // exception keep their new values.
                velvoLix.xLoger.Log(Serilog.Events.LogEventLevel.Error, velvoLix.Model.Security.xLogType.Error, velvoLix.Model.Security.xResultType.Exception, "خطا در ارسال پیامک", null, null, null, null, ex);
                ret = new xResult(false, HttpStatusCode.InternalServerError, "خطا در ارسال پیامک");
            }

            return ret;
        }

    }
}
