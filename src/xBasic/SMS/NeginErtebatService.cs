/*
 * Sends SMS messages through an HTTP form-post panel and later asks the same panel for their
 * delivery state, writing every outcome onto the passed xSMS object. Both operations first require
 * the certificate check on the panel's base address to pass, then post the configured username,
 * password and line, and read a JSON reply whose msg must equal "success". Status sends the
 * MessageId that a successful Send stored, so it depends on Send having run first. Every async
 * call is blocked on with .Result, and any exception becomes a logged error xResult.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using Serilog.Events;
using xBasic.Common;
using xBasic.Web;
using velvoLix;
using velvoLix.Basic;
using velvoLix.Interface;
using velvoLix.Model.Common;
using velvoLix.Model.Security;


namespace xBasic.SMS
{
    /// <summary>
    /// Holds no state; each call builds its own HttpClient and reads all settings from
    /// xAppSettings.
    /// </summary>
    public class NeginErtebatService : ISMSService
    {
        public NeginErtebatService() { }

        /// <summary>
        /// ارسال پیامک
        /// </summary>
        public xResult Send(xSMS SMS)
        {
            try
            {
                // A failed certificate check is returned unchanged, so nothing is posted and
                // NumberOfTry is left as it was.
                var resultvalidationSSL = xSSLChecker.IsSSLCertificateValidAsync(xAppSettings.NeginErtebat_BaseAddress).Result;
                if (!resultvalidationSSL.IsSucced)
                    return resultvalidationSSL;

                var text = SMS.Text;
                if (SMS.Type == SMSType.SMSLookup)
                {
                    // Notification, Login and Payment use the configured templates; any other
                    // lookup type falls back to the template carried on the message itself.
                    var template = SMS.LookupType == LookupType.Notification ? xAppSettings.SMSPanel_Template_Notification :
                                   SMS.LookupType == LookupType.Login ? xAppSettings.SMSPanel_Template_LoginCode :
                                   SMS.LookupType == LookupType.Payment ? xAppSettings.SMSPanel_Template_Payment : SMS.Template;
                    template = template ?? "NA";


                    if (!string.IsNullOrEmpty(template))
                    {
                        // Text holds comma-separated values filled into @token1, @token2 and so
                        // on. For example, "Code @token1 for @token2" with text "1234, abc"
                        // becomes "Code 1234 for abc". The loop stops at the first missing index,
                        // and if the template names more tokens than the text holds, the index
                        // throws and the catch records a failed try.
                        var tokens = text.Split(new char[] { ',' });
                        for (var i = 1; ; i++)
                        {
                            if (template.Contains($"@token{i}"))
                                template = template.Replace($"@token{i}", tokens[i - 1].Trim());
                            else
                                break;
                        }
                    }
                    text = template;
                }


                using HttpClient client = new HttpClient();


                // The panel receives plain form fields; the password travels in the request body.
                var values = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("username", xAppSettings.SMSPanel_UserName),
                    new KeyValuePair<string, string>("password", xAppSettings.SMSPanel_Password),
                    new KeyValuePair<string, string>("mobile", SMS.To),
                    new KeyValuePair<string, string>("message", text),
                    new KeyValuePair<string, string>("line",xAppSettings.SMSPanel_LineNumber)
                };

                using var content = new FormUrlEncodedContent(values);
                using var response = client.PostAsync(xAppSettings.NeginErtebat_BaseAddress + "/api/wssend.ashx", content).Result;
                string jsonString = response.Content.ReadAsStringAsync().Result;
                dynamic parsed = JsonConvert.DeserializeObject(jsonString);
                // Only a reply whose msg is "success" marks the message as sent. A failure adds
                // one to NumberOfTry.
                if ((parsed?.msg ?? "failed") == "success")
                {
                    SMS.IsSend = true;
                    SMS.SentDate = DateTime.UtcNow;
                    // The message id is kept because Status posts it back as message_ids.
                    SMS.MessageId = parsed.data.message_id.ToString();
                    SMS.Status = parsed.status;
                    SMS.StatusDescription = parsed.msg;
                    SMS.Sender = parsed.data.line;
                    SMS.Cost = 0;
                }
                else
                {
                    // An empty reply is recorded with the HTTP status, so the try is counted once.
                    SMS.IsSend = false;
                    SMS.NumberOfTry = SMS.NumberOfTry + 1;
                    SMS.Status = parsed == null ? (int)response.StatusCode : parsed.status;
                    SMS.StatusDescription = parsed == null ? jsonString : parsed.msg;
                }
                // Success here means only that the panel replied; whether the message went out is
                // read from SMS.IsSend.
                return new xResult(xResultDefaults.Succed);
            }
            catch (Exception ex)
            {
                // Status is not changed on an exception; only the try count and the exception text
                // are recorded.
                SMS.IsSend = false;
                SMS.NumberOfTry = SMS.NumberOfTry + 1;
                SMS.StatusDescription = ex.Message;
                xLoger.Log(LogEventLevel.Error, xLogType.Error, xResultType.Exception, "خطا در ارسال پیامک", exception: ex);
                return new xResult(false, HttpStatusCode.InternalServerError, "خطا در ارسال پیامک");
            }
        }

        /// <summary>
        /// بررسی وضعیت ارسال پیامک
        /// </summary>
        public xResult Status(xSMS sMS)
        {
            try
            {
                var resultvalidationSSL = xSSLChecker.IsSSLCertificateValidAsync(xAppSettings.NeginErtebat_BaseAddress).Result;
                if (!resultvalidationSSL.IsSucced)
                    return resultvalidationSSL;

                using HttpClient client = new HttpClient();
                // Unlike Send, no text or mobile is posted; the stored MessageId alone identifies
                // the message.
                var values = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("username",  xAppSettings.SMSPanel_UserName),
                    new KeyValuePair<string, string>("password", xAppSettings.SMSPanel_Password),
                    new KeyValuePair<string, string>("line", xAppSettings.SMSPanel_LineNumber),
                    new KeyValuePair<string, string>("message_ids", sMS.MessageId)
                };

                using var content = new FormUrlEncodedContent(values);
                using var response = client.PostAsync(xAppSettings.NeginErtebat_BaseAddress + "/api/wsStates.ashx", content).Result;
                string jsonString = response.Content.ReadAsStringAsync().Result;
                dynamic parsed = JsonConvert.DeserializeObject(jsonString);
                if ((parsed?.msg ?? "failed") == "success")
                {

                    sMS.DeliveryStateDescription = parsed.msg == null ? "" : parsed.msg.ToString();
                    sMS.DeliveryState = parsed.status == null ? "" : parsed.status.ToString();
                    // Status values 1 and 2 count as delivered. A missing or non-numeric status
                    // makes the cast throw, which ends in the catch.
                    sMS.Delivered = (int)parsed.status == 1 || (int)parsed.status == 2 ? true : false;
                    return new xResult(xResultDefaults.Succed);
                }
                else
                {
                    // The panel's msg, or an empty string, becomes the error text, and the xSMS
                    // fields are left untouched.
                    return new xResult(false, HttpStatusCode.InternalServerError, parsed?.msg == null ? "" : parsed.msg.ToString());
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged; the message's delivery fields are not changed.
                xLoger.Log(LogEventLevel.Error, xLogType.Error, xResultType.Exception, "خطا در بررسی وضعیت پیامک", exception: ex);
                return new xResult(false, HttpStatusCode.InternalServerError, "خطا در بررسی وضعیت پیامک");
            }
        }
    }
}
