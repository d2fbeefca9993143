/*
 * Runs the two payment flows, ZarinPal and SEP (Saman). Each gateway's GetToken posts a payment
 * request with the gateway's MerchantKey, stores the returned token on the transaction and answers
 * with the address the payer is sent to. Verify later reads the bank's callback, finds the same
 * transaction by its id and by that stored token, and asks the bank to confirm the payment. The
 * transaction row is the only state carried between the two calls, so GetToken must have stored
 * the token before Verify can match a callback.
 */
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using velvoLix.Basic;
using velvoLix.Model.Finance;
using velvoLix.Service.Finance;
using velvoLix.Service.Infrastructure.Org;
using xBasic.Common;
using xBasic.Interface;
using ZarinPal;

namespace xLogic.Payment;

/// <summary>
/// What both gateways share: the gateway row of a transaction (MerchantKey is the ZarinPal merchant
/// id or the SEP terminal id), the JSON posts, and recording the outcome on the transaction.
/// GetToken stores the transaction with the gateway's token in ReferenceNumber; Verify finds it
/// again from the callback and records the result (a Success row raises the wallet's balance
/// through xWalletTransactionService). Settling an invoice the transaction pays is left to the
/// caller (xInvoiceTool.SetInvoiceResult).
/// </summary>
public abstract class PaymentGateway : IPaymentGateway
{
    /// <summary>
    /// Shared by every service each method creates.
    /// </summary>
    protected readonly xContext context;
    /// <summary>
    /// Verify reads the bank's callback only from this request.
    /// </summary>
    protected readonly HttpContext httpContext;

    protected PaymentGateway(xContext context, HttpContext httpContext)
    {
        this.context = context;
        this.httpContext = httpContext;
    }

    public abstract xResult GetToken(xWalletTransaction transaction);
    public abstract xResult Verify();

    /// <summary>
    /// A transaction without xGatewayId is looked up by Guid.Empty. The row counts only if it is
    /// found, enabled, of the asked type and has a MerchantKey; otherwise callers answer NotFound.
    /// </summary>
    protected xGateway? GatewayOf(xWalletTransaction transaction, GatewayType type)
    {
        var gateway = new xGatewayService(context).GetById(transaction.xGatewayId ?? Guid.Empty);
        return gateway != null && gateway.IsEnable && gateway.Type == type && !string.IsNullOrEmpty(gateway.MerchantKey) ? gateway : null;
    }

    /// <summary>
    /// The site url is joined without a separator. For example, "sep" gives
    /// {Url}jupyter/payment/sep/return.
    /// </summary>
    protected string CallbackUrl(string gateway) => $"{xApp.currentxWebsite.Url}jupyter/payment/{gateway}/return";

    /// <summary>
    /// Blocks on the HTTP call. The body is deserialized whatever the HTTP status, so callers judge
    /// success only from the body's own fields.
    /// </summary>
    protected static T? PostJson<T>(string url, object body)
    {
        using var client = new HttpClient();
        var response = client.PostAsync(url, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")).Result;
        return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
    }

    /// <summary>
    /// Stores the transaction, waiting for its payment, with the gateway's token.
    /// </summary>
    protected xResult SaveToken(xWalletTransaction transaction, string token)
    {
        transaction.ReferenceNumber = token;
        // Until Verify records an outcome, the row is Failed with a waiting title. A payer who
        // never comes back leaves it in that state.
        transaction.State = TransactionState.Failed;
        transaction.StateTitle = "در انتظار پرداخت";
        var service = new xWalletTransactionService(context);
        // The first request inserts the row. A later request for the same Id overwrites the token.
        return service.Any(a => a.Id == transaction.Id) ? service.Update(transaction) : service.Insert(transaction);
    }

    protected xResult Failed(xWalletTransaction transaction, string title)
    {
        transaction.State = TransactionState.Failed;
        transaction.StateTitle = title;
        transaction.Date = DateTime.UtcNow;
        var result = new xWalletTransactionService(context).Update(transaction);
        // A failed store returns the service's own result, not the 402 below.
        if (!result.IsSucced)
            return result;
        return new xResult(false, HttpStatusCode.PaymentRequired, title, transaction);
    }

    protected xResult Succeeded(xWalletTransaction transaction, double amount, string bankReferenceNumber, string referenceNumber, string? hashedCard, string? maskedCard)
    {
        transaction.State = TransactionState.Success;
        transaction.StateTitle = "موفق";
        transaction.AffectiveAmount = amount;
        transaction.BankReferenceNumber = bankReferenceNumber;
        transaction.ReferenceNumber = referenceNumber;
        transaction.HashedBankCard = hashedCard;
        transaction.MaskedBankCard = maskedCard;
        transaction.Date = DateTime.UtcNow;
        // Both gateways call this only after the bank has confirmed the payment.
        var result = new xWalletTransactionService(context).Update(transaction);
        if (!result.IsSucced)
            return result;
        return new xResult(true, HttpStatusCode.OK, "پرداخت با موفقیت انجام شد.", transaction);
    }

    protected string Description(xWalletTransaction transaction)
    {
        var invoice = transaction.xInvoiceId == null ? null : new xInvoiceService(context).GetById(transaction.xInvoiceId.Value);
        // Invoices are matched by xInvoiceId. A missing or unknown invoice falls back to the
        // wallet top-up text.
        return invoice == null ? "افزایش موجودی کیف پول" : $"پرداخت صورتحساب {invoice.SerialNumber}";
    }

    protected static string BaseAddress(string address) => address.TrimEnd('/');
}

/// <summary>
/// ZarinPal WebGate REST: PaymentRequest.json gives an Authority, the payer goes to
/// StartPay/{Authority}, comes back with ?id=&amp;Authority=&amp;Status=OK|NOK, and
/// PaymentVerificationWithExtra.json confirms the payment.
/// </summary>
public class ZarinPallPaymentGateway : PaymentGateway
{
    public ZarinPallPaymentGateway(xContext context, HttpContext httpContext) : base(context, httpContext)
    {
    }

    public override xResult GetToken(xWalletTransaction transaction)
    {
        var gateway = GatewayOf(transaction, GatewayType.zarinpal);
        if (gateway == null)
            return new xResult(false, HttpStatusCode.NotFound, "درگاه پرداخت یافت نشد.");
        var people = transaction.xPeopleId == null ? null : new xPeopleService(context).GetById(transaction.xPeopleId.Value);
        var response = PostJson<PaymentResponse>(BaseAddress(xAppSettings.ZarinPal_BaseAddress) + "/pg/rest/WebGate/PaymentRequest.json", new
        {
            MerchantID = gateway.MerchantKey,
            Amount = (long)transaction.OrginalAmount,
            Description = Description(transaction),
            Mobile = people?.Mobile ?? "",
            Email = people?.Email ?? "",
            CallbackURL = CallbackUrl("zarinpal") + $"?id={transaction.Id}"
        });
        // Only Status 100 counts as accepted. A null response prints an empty code.
        if (response == null || response.Status != 100)
            return new xResult(false, HttpStatusCode.BadGateway, $"درگاه زرین پال درخواست پرداخت را نپذیرفت (کد {response?.Status}).");
        var saved = SaveToken(transaction, response.Authority);
        if (!saved.IsSucced)
            return saved;
        // Only the address is returned to the caller; the response object is not kept.
        response.PaymentURL = BaseAddress(xAppSettings.ZarinPal_BaseAddress) + "/pg/StartPay/" + response.Authority;
        return new xResult(true, HttpStatusCode.OK, "", response.PaymentURL);
    }

    public override xResult Verify()
    {
        var query = httpContext.Request.Query;
        // A missing or non-Guid id gives null, which is answered as NotFound.
        var transaction = Guid.TryParse(query["id"], out var id) ? new xWalletTransactionService(context).GetById(id) : null;
        // Both the id and the stored Authority must match, so a callback with another
        // transaction's id is refused.
        if (transaction == null || string.IsNullOrEmpty(transaction.ReferenceNumber) || transaction.ReferenceNumber != query["Authority"])
            return new xResult(false, HttpStatusCode.NotFound, "تراکنش یافت نشد.");
        // A repeated callback for a paid transaction returns success without asking ZarinPal again
        // or updating the row.
        if (transaction.State == TransactionState.Success)
            return new xResult(true, HttpStatusCode.OK, "پرداخت با موفقیت انجام شد.", transaction);
        // Any Status other than "OK", including a missing one, marks the transaction failed
        // without a verify call.
        if (query["Status"] != "OK")
            return Failed(transaction, "پرداخت توسط کاربر لغو شد");
        var gateway = GatewayOf(transaction, GatewayType.zarinpal);
        if (gateway == null)
            return new xResult(false, HttpStatusCode.NotFound, "درگاه پرداخت یافت نشد.");
        var response = PostJson<PaymentVerificationResponse>(BaseAddress(xAppSettings.ZarinPal_BaseAddress) + "/pg/rest/WebGate/PaymentVerificationWithExtra.json", new
        {
            MerchantID = gateway.MerchantKey,
            Amount = (long)transaction.OrginalAmount,
            Authority = transaction.ReferenceNumber
        });
        if (response == null || response.Status != 100)
            return Failed(transaction, $"تایید پرداخت ناموفق بود (کد {response?.Status})");
        // The recorded amount is the transaction's own amount. RefID becomes the bank reference,
        // and the Authority stays the reference number.
        return Succeeded(transaction, transaction.OrginalAmount, response.RefID.ToString(), transaction.ReferenceNumber,
            response.ExtraDetail?.Transaction?.CardPanHash, response.ExtraDetail?.Transaction?.CardPanMask);
    }
}

/// <summary>
/// SEP (Saman): onlinepg with action "token" gives a token, the payer goes to SendToken?token=,
/// the bank posts State, RefNum, ResNum (the transaction id) and Token back, and VerifyTransaction
/// confirms the payment by RefNum and terminal.
/// </summary>
public class SepPaymentGateway : PaymentGateway
{
    public SepPaymentGateway(xContext context, HttpContext httpContext) : base(context, httpContext)
    {
    }

    public override xResult GetToken(xWalletTransaction transaction)
    {
        var gateway = GatewayOf(transaction, GatewayType.sep);
        if (gateway == null)
            return new xResult(false, HttpStatusCode.NotFound, "درگاه پرداخت یافت نشد.");
        var people = transaction.xPeopleId == null ? null : new xPeopleService(context).GetById(transaction.xPeopleId.Value);
        var response = PostJson<JObject>(BaseAddress(xAppSettings.Sep_BaseAddress) + "/onlinepg/onlinepg", new
        {
            action = "token",
            TerminalId = gateway.MerchantKey,
            Amount = (long)transaction.OrginalAmount,
            ResNum = transaction.Id.ToString(),
            RedirectUrl = CallbackUrl("sep"),
            CellNumber = people?.Mobile ?? ""
        });
        // Only status 1 means a token was issued. The error text is taken from errorDesc.
        if (response == null || (int?)response["status"] != 1)
            return new xResult(false, HttpStatusCode.BadGateway, $"درگاه سپ درخواست پرداخت را نپذیرفت: {response?["errorDesc"]}");
        // This assumes an accepted answer always carries a token.
        var token = (string)response["token"]!;
        var saved = SaveToken(transaction, token);
        if (!saved.IsSucced)
            return saved;
        // The token is escaped because it goes into a query string.
        return new xResult(true, HttpStatusCode.OK, "", BaseAddress(xAppSettings.Sep_BaseAddress) + "/OnlinePG/SendToken?token=" + Uri.EscapeDataString(token));
    }

    public override xResult Verify()
    {
        // Fields are read from the posted form when there is one, otherwise from the query. A
        // missing key reads as "".
        Func<string, string> field = httpContext.Request.HasFormContentType
            ? key => httpContext.Request.Form[key].ToString()
            : key => httpContext.Request.Query[key].ToString();
        var transaction = Guid.TryParse(field("ResNum"), out var id) ? new xWalletTransactionService(context).GetById(id) : null;
        // Before success ReferenceNumber holds the token, and Succeeded then replaces it with
        // RefNum. Accepting either value lets a repeated callback reach the already-paid check
        // below.
        if (transaction == null || string.IsNullOrEmpty(transaction.ReferenceNumber) || (transaction.ReferenceNumber != field("Token") && transaction.ReferenceNumber != field("RefNum")))
            return new xResult(false, HttpStatusCode.NotFound, "تراکنش یافت نشد.");
        if (transaction.State == TransactionState.Success)
            return new xResult(true, HttpStatusCode.OK, "پرداخت با موفقیت انجام شد.", transaction);
        if (field("State") != "OK")
            return Failed(transaction, $"پرداخت انجام نشد ({field("State")})");
        var gateway = GatewayOf(transaction, GatewayType.sep);
        if (gateway == null)
            return new xResult(false, HttpStatusCode.NotFound, "درگاه پرداخت یافت نشد.");
        var response = PostJson<JObject>(BaseAddress(xAppSettings.Sep_BaseAddress) + "/verifyTxnRandomSessionkey/ipg/VerifyTransaction", new
        {
            RefNum = field("RefNum"),
            TerminalNumber = long.TryParse(gateway.MerchantKey, out var terminal) ? terminal : 0
        });
        var detail = response?["TransactionDetail"];
        // The payment is accepted only when Success is true, ResultCode is 0, TransactionDetail
        // exists and its OrginalAmount equals the long-cast amount. For example, a 1500.7
        // transaction must report 1500.
        if (response == null || (bool?)response["Success"] != true || (int?)response["ResultCode"] != 0 || detail == null
            || (double?)detail["OrginalAmount"] != (long)transaction.OrginalAmount)
            return Failed(transaction, $"تایید پرداخت ناموفق بود: {response?["ResultDescription"]}");
        // Unlike ZarinPal, the bank-reported AffectiveAmount is stored, or 0 when it is absent.
        // RRN becomes the bank reference and RefNum the reference number.
        return Succeeded(transaction, (double?)detail["AffectiveAmount"] ?? 0, (string?)detail["RRN"] ?? "", (string?)detail["RefNum"] ?? "",
            (string?)detail["HashedPan"], (string?)detail["MaskedPan"]);
    }
}
