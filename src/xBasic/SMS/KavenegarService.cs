/*
 * Sends SMS messages, text-to-speech calls and template lookups through the Kavenegar API, and
 * queries delivery status, writing each outcome back onto the passed xSMS object. Send and Status
 * both first check the SSL certificate of the configured base address, blocking on the async
 * check, and return its failed result unchanged before any API call. Each call builds a fresh
 * KavenegarApi from the configured key, so no state is shared between calls. Exceptions are logged
 * and turned into a failed result with HTTP 500.
 */
#region

using Kavenegar;
using Kavenegar.Models.Enums;
using System.Net;
using xBasic.Common;
using xBasic.Web;
using velvoLix;
using velvoLix.Basic;
using velvoLix.Interface;
using velvoLix.Model.Common;
using velvoLix.Model.Security;

#endregion

namespace xBasic.SMS {
    public class KavenegarService : ISMSService {
        public KavenegarService() {
        }

        public xResult Send(xSMS SMS) {
            try {
                xResult SSl = xSSLChecker.IsSSLCertificateValidAsync(xAppSettings.Kavenegar_BaseAddress).Result;
                if (!SSl.IsSucced)
                    return SSl;

                KavenegarApi api = new(xAppSettings.SMSPanel_ApiKey);
                Kavenegar.Models.SendResult result = null;

                // Plain SMS and call types send SMS.Text as is; every other type is treated as a
                // template lookup whose text holds comma-separated tokens.
                if (SMS.Type == SMSType.SMS)
                    result = api.Send(xAppSettings.SMSPanel_LineNumber, SMS.To, SMS.Text);
                else if (SMS.Type == SMSType.Call)
                    result = api.CallMakeTTS(SMS.Text, SMS.To);
                else {
                    // For example, "1234,abc" gives token1 "1234" and token2 "abc" and leaves the
                    // other tokens empty; fields past the fifth are ignored.
                    var tok = SMS.Text.Split(',');
                    string token1 = "", token2 = "", token3 = "", token10 = "", token20 = "";
                    if (tok.Length > 0) token1 = tok[0];
                    if (tok.Length > 1) token2 = tok[1];
                    if (tok.Length > 2) token3 = tok[2];
                    if (tok.Length > 3) token10 = tok[3];
                    if (tok.Length > 4) token20 = tok[4];

                    // The three named lookup types use configured templates; any other lookup type
                    // uses SMS.Template with a leading '#', which sends it down the
                    // provider-template path below.
                    string TemplateName = SMS.LookupType == LookupType.Notification ? xAppSettings.SMSPanel_Template_Notification :
                        SMS.LookupType == LookupType.Login ? xAppSettings.SMSPanel_Template_LoginCode :
                        SMS.LookupType == LookupType.Payment ? xAppSettings.SMSPanel_Template_Payment : "#" + SMS.Template;


                    // A leading '#' means a provider template name, passed to VerifyLookup without
                    // the '#' and voiced for CallLookup or sent as SMS otherwise; without it, the
                    // value is message text whose @token placeholders are filled in and sent by
                    // the ordinary Send.
                    if (TemplateName[0] == '#') {
                        TemplateName = TemplateName.Substring(1);
                        if (SMS.Type == SMSType.CallLookup)
                            result = api.VerifyLookup(SMS.To, token1, token2, token3, token10, token20, TemplateName, Kavenegar.Models.Enums.VerifyLookupType.Call);
                        else
                            result = api.VerifyLookup(SMS.To, token1, token2, token3, token10, token20, TemplateName, Kavenegar.Models.Enums.VerifyLookupType.SMS);
                    } else {
                        TemplateName = TemplateName.Replace("@token1", token1);
                        TemplateName = TemplateName.Replace("@token2", token2);
                        TemplateName = TemplateName.Replace("@token3", token3);
                        TemplateName = TemplateName.Replace("@token10", token10);
                        TemplateName = TemplateName.Replace("@token20", token20);

                        result = api.Send(xAppSettings.SMSPanel_LineNumber, SMS.To, TemplateName);
                    }
                }

                // A status other than 100 stores the message id, sender and cost and marks the SMS
                // sent; status 100 marks it unsent, counts one more try and keeps the status text.
                if (result.Status != 100) {
                    SMS.IsSend = true;
                    SMS.SentDate = DateTime.UtcNow;
                    SMS.MessageId = result.Messageid.ToString();
                    SMS.Status = result.Status;
                    SMS.StatusDescription = result.StatusText;
                    SMS.Sender = result.Sender;
                    SMS.Cost = result.Cost;
                } else {
                    SMS.IsSend = false;
                    SMS.NumberOfTry += 1;

                    SMS.Status = result.Status;
                    SMS.StatusDescription = result.StatusText;
                }

                // Both status branches return Succed.
                return new xResult(xResultDefaults.Succed);
            } catch (Exception ex) {
                // An exception is recorded on the SMS as an unsent attempt with its message, so
                // the caller can persist it or try again.
                SMS.IsSend = false;
                SMS.NumberOfTry += 1;
                SMS.StatusDescription = ex.Message;

                xLoger.Log(Serilog.Events.LogEventLevel.Error, xLogType.Error, xResultType.Exception, "خطا در ارسال پیامک", null, null, exception: ex);
                return new xResult(false, HttpStatusCode.InternalServerError, "خطا در ارسال پیامک");
            }
        }

        public xResult Status(xSMS sMS) {
            try {
                xResult SSl = xSSLChecker.IsSSLCertificateValidAsync(xAppSettings.Kavenegar_BaseAddress).Result;
                if (!SSl.IsSucced)
                    return SSl;

                KavenegarApi api = new(xAppSettings.SMSPanel_ApiKey);
                // The lookup relies on the MessageId stored by an earlier Send.
                var result = api.Status(sMS.MessageId);

                sMS.DeliveryStateDescription = result.Statustext;
                sMS.DeliveryState = result.Status.ToString();
                // Delivered is true only for the Delivered status, while DeliveryState keeps the
                // enum's name for any other state.
                sMS.Delivered = result.Status == Kavenegar.Models.Enums.MessageStatus.Delivered;

                return new xResult(xResultDefaults.Succed);
            } catch (Exception ex) {
                xLoger.Log(Serilog.Events.LogEventLevel.Error, xLogType.Error, xResultType.Exception, "خطا در بررسی وضعیت پیامک", null, null, exception: ex);
                return new xResult(false, HttpStatusCode.InternalServerError, "خطا در بررسی وضعیت پیامک");
            }
        }
    }
}
