/*
 * Runs both gateway types end to end against the servers OutsideServers starts, then settles an
 * invoice that a process's payment task created. Each gateway test builds an unsaved deposit with
 * Transaction and asks the gateway for a start address through GetToken. It follows that address
 * with a browser that does not follow redirects, then passes what the bank sends back to Verify
 * inside a fresh HttpContext. The tests then compare the transaction's state, references and the
 * wallet balance with what the servers recorded. Static xAppSettings and xApp.currentxWebsite are
 * written here, so the class joins the "xApp" collection, whose tests xUnit does not run in
 * parallel.
 */
using System.Net;
using System.Text.RegularExpressions;
using Hangfire;
using Hangfire.InMemory;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.EntityFrameworkCore;
using Stubs;
using velvoLix.Basic;
using velvoLix.Hangfire;
using velvoLix.Model.Cartable;
using velvoLix.Model.Common;
using velvoLix.Model.Finance;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Module.Form;
using velvoLix.Model.Module.Process;
using velvoLix.Service.Finance;
using velvoLix.Service.Module.Proccess;
using xLogic.BPM;
using xLogic.ServiceTools.Finance;

namespace tests;

/// <summary>
/// The payment gateways against the local stand-in of ZarinPal and SEP, and the outcome of an
/// invoice on its process.
/// </summary>
[Collection("xApp")]
public class PaymentTests
{
    /// <summary>
    /// Runs once, before any test of this class, so that a Hangfire job storage exists for the
    /// expiry job the invoice test later reads back through JobStorage.Current.
    /// </summary>
    static PaymentTests() => xHangfireManager.Init(new InMemoryStorage());

    /// <summary>
    /// With redirects off, the answer to the start address keeps its Location header, and that
    /// header's query string is what the bank would send to the callback.
    /// </summary>
    static readonly HttpClient browser = new(new HttpClientHandler { AllowAutoRedirect = false });

    static xWalletTransaction Transaction(xContext context, OutsideServers servers, GatewayType type, string merchant)
    {
        xAppSettings.ZarinPal_BaseAddress = xAppSettings.Sep_BaseAddress = servers.BaseAddress;
        var person = Db.Person(context, "0912");
        var website = Db.Website(context);
        website.Url = "http://localhost/";
        context.SaveChanges();
        xApp.currentxWebsite = website;
        var gateway = Db.Add(context, new xGateway { xAccountId = Db.Add(context, new xAccount { Title = "a" }).Id, Type = type, Title = "g", MerchantKey = merchant });
        return new xWalletTransaction { xWalletId = new xWalletService(context).First(a => a.xPeopleId == person.Id).Id, xPeopleId = person.Id, xGatewayId = gateway.Id, TransactionType = TransactionType.Deposit, OrginalAmount = 5000 };
    }

    /// <summary>
    /// AsNoTracking reads the wallet row as stored, so the balance is what verification saved
    /// rather than a copy the context tracks.
    /// </summary>
    static double Balance(xContext context, xWalletTransaction transaction) => context.Set<xWallet>().AsNoTracking().Single(a => a.Id == transaction.xWalletId).ActiveBalance;

    [Fact]
    public void ZarinPalPaysIntoTheWalletAndARefusedPaymentIsRecordedAsFailed()
    {
        using var servers = new OutsideServers().Start();
        using var context = Db.Create();
        var paid = Transaction(context, servers, GatewayType.zarinpal, "merchant");
        // The 700 deposit shares the paid one's wallet, person and gateway, so a single balance
        // shows which of the two deposits arrived.
        var refused = new xWalletTransaction { xWalletId = paid.xWalletId, xPeopleId = paid.xPeopleId, xGatewayId = paid.xGatewayId, TransactionType = TransactionType.Deposit, OrginalAmount = 700 };

        // An empty suffix lets the servers complete the payment, while "?cancel=1" on the start
        // address makes them refuse it; Verify must succeed exactly when the suffix is empty.
        foreach (var (transaction, cancel) in new[] { (paid, ""), (refused, "?cancel=1") })
        {
            // Data of GetToken holds the address the payer would be sent to, as a string.
            var start = (string)GatewayType.zarinpal.GetPaymentGateway(context, new DefaultHttpContext()).GetToken(transaction).Data!;
            var back = new DefaultHttpContext();
            // Only the query of the redirect's Location is copied into the new context, which
            // recreates the callback request the bank would make.
            back.Request.QueryString = new QueryString(browser.GetAsync(start + cancel).Result.Headers.Location!.Query);
            Assert.Equal(cancel == "", GatewayType.zarinpal.GetPaymentGateway(context, back).Verify().IsSucced);
        }

        // The amount picks out the paid payment: 5000 against the refused 700.
        var payment = servers.Payments.Values.Single(a => a.Amount == 5000);
        // The transaction must carry the servers' RefId as its BankReferenceNumber, the card mask
        // they reported, and the full 5000.0 as AffectiveAmount.
        Assert.Equal((TransactionState.Success, payment.RefId.ToString(), payment.CardPanMask, 5000.0), (paid.State, paid.BankReferenceNumber, paid.MaskedBankCard, paid.AffectiveAmount));
        Assert.Equal(TransactionState.Failed, refused.State);
        // The balance is 5000, not 5700, because the refused deposit added nothing.
        Assert.Equal(5000, Balance(context, paid));
    }

    [Fact]
    public void SepPaysOnTheFormTheBankPostsBackAndRefusesAnotherToken()
    {
        using var servers = new OutsideServers().Start();
        using var context = Db.Create();
        var transaction = Transaction(context, servers, GatewayType.sep, "123456");

        var start = (string)GatewayType.sep.GetPaymentGateway(context, new DefaultHttpContext()).GetToken(transaction).Data!;
        // The start address answers with an HTML form; the regex collects each input's name and
        // value into a dictionary, which is later posted back as the bank's form.
        var fields = Regex.Matches(browser.GetStringAsync(start).Result, "name=\"(\\w+)\" value=\"([^\"]*)\"").ToDictionary(a => a.Groups[1].Value, a => new Microsoft.Extensions.Primitives.StringValues(a.Groups[2].Value));
        // Sets a url-encoded content type with the given fields as the callback's form body,
        // because this gateway reads its answer from Request.Form.
        HttpContext Back(Dictionary<string, Microsoft.Extensions.Primitives.StringValues> form)
        {
            var back = new DefaultHttpContext();
            back.Request.ContentType = "application/x-www-form-urlencoded";
            back.Request.Form = new FormCollection(form);
            return back;
        }

        // A copy of the fields with Token replaced must be answered with NotFound, before the
        // genuine form is verified.
        Assert.Equal(HttpStatusCode.NotFound, GatewayType.sep.GetPaymentGateway(context, Back(new(fields) { ["Token"] = "other" })).Verify().StatusCode);
        Assert.True(GatewayType.sep.GetPaymentGateway(context, Back(fields)).Verify().IsSucced);

        // The bank's RefNum ends up in ReferenceNumber and its Rrn in BankReferenceNumber.
        Assert.Equal((TransactionState.Success, fields["RefNum"].ToString(), fields["Rrn"].ToString()), (transaction.State, transaction.ReferenceNumber, transaction.BankReferenceNumber));
        // The only payment on the servers is marked Verified, so Verify confirmed it with the bank
        // before crediting 5000.
        Assert.True(servers.Payments.Values.Single().Verified);
        Assert.Equal(5000, Balance(context, transaction));
    }

    [Fact]
    public void APaidInvoiceAcceptsItsStepMovesTheProcessOnAndDeletesItsExpiryJobAndOneWithoutAStepIsCancelled()
    {
        using var context = Db.Create();
        var cover = Db.Add(context, new xCover { xPeopleId = Db.Person(context, "0912").Id });
        // The finance setting and its indicator, with Format "INV-{counter}", exist before the
        // payment task creates an invoice.
        Db.Add(context, new xFinanceSetting { xIndicatorId = Db.Add(context, new xIndicator { Title = "invoices", Format = "INV-{counter}" }).Id });
        var pen = Db.Add(context, new xProduct { Title = "pen", Unit = "u", Price = 100 });
        var module = Db.Module(context);
        // The process goes from start, through an external service task on topic "payment", to the
        // end event. The task asks for an invoice for cover {initiator}, quantity 2 of the pen,
        // expiring after PT1H, which is one hour as an ISO 8601 duration. {"{initiator}"}
        // interpolates a string, so the literal text {initiator} ends up in the definition.
        var version = new xProcessVersion
        {
            xProcessId = Db.Add(context, new xProcess { xModuleId = module.Id, Title = "p", IsEnable = true }).Id,
            xFormId = Db.Add(context, new xForm { xModuleId = module.Id, CustomJSCode = "" }).Id,
            Type = PublishType.Published,
            ProcessDefinition = $"""
                <bpmn:definitions xmlns:bpmn="http://www.omg.org/spec/BPMN/20100524/MODEL" xmlns:camunda="http://camunda.org/schema/1.0/bpmn" id="D"><bpmn:process id="P">
                <bpmn:startEvent id="S"><bpmn:outgoing>S_Pay</bpmn:outgoing></bpmn:startEvent>
                <bpmn:serviceTask id="Pay" camunda:type="external" camunda:topic="payment"><bpmn:incoming>S_Pay</bpmn:incoming><bpmn:outgoing>Pay_E</bpmn:outgoing>
                <bpmn:extensionElements><camunda:inputOutput><camunda:inputParameter name="cover">{"{initiator}"}</camunda:inputParameter><camunda:inputParameter name="products">{pen.Id}</camunda:inputParameter>
                <camunda:inputParameter name="quantity">2</camunda:inputParameter><camunda:inputParameter name="expiretime">PT1H</camunda:inputParameter></camunda:inputOutput></bpmn:extensionElements></bpmn:serviceTask>
                <bpmn:endEvent id="E"><bpmn:incoming>Pay_E</bpmn:incoming></bpmn:endEvent>
                <bpmn:sequenceFlow id="S_Pay" sourceRef="S" targetRef="Pay"/><bpmn:sequenceFlow id="Pay_E" sourceRef="Pay" targetRef="E"/></bpmn:process></bpmn:definitions>
                """
        };
        Assert.True(new xProcessVersionService(context).Insert(version).IsSucced);
        var bpmn = new BPMN(context);
        // Data of Instance is the new flow's Guid, which Execute and the later IsDone check use.
        var flowId = (Guid)bpmn.Instance(context, null, version.Id, cover.Id, "", new()).Data!;
        // Executing from the start node reaches the payment task, which leaves exactly one
        // invoice; Single throws if there are none or several.
        Assert.True(bpmn.Execute(bpmn.Start(version.Id), flowId, null).IsSucced);
        var invoice = context.Set<xInvoice>().AsNoTracking().Single();

        Assert.True(xInvoiceTool.SetInvoiceResult(invoice.Id, InvoiceState.paid, context).IsSucced);

        // Clearing the tracker makes the following reads return what SetInvoiceResult saved, not
        // entities still held in memory.
        context.ChangeTracker.Clear();
        Assert.Equal(InvoiceState.paid, context.Set<xInvoice>().Single().State);
        var step = context.Set<xFlowStep>().Single(a => a.Id == invoice.xFlowStepId);
        // Paying answers the invoice's step with ParaphName "Accept" and marks it Done.
        Assert.Equal(("Accept", xFlowStepState.Done), (step.ParaphName, step.State));
        // Once the step is accepted, the flow runs on to its end event.
        Assert.True(context.Set<xFlow>().Single(a => a.Id == flowId).IsDone);
        // The expiry job whose id the invoice stored is in state "Deleted" once the invoice is
        // paid.
        Assert.Equal("Deleted", JobStorage.Current.GetConnection().GetStateData(invoice.ExpireJobId).Name);

        // This invoice has no flow step and an empty ExpireJobId, so there is no process to move
        // on and no job to delete.
        var alone = Db.Add(context, new xInvoice { SerialNumber = "INV-0", ExpireJobId = "" });
        // Cancelling it still returns a BPMNExecuteResult, whose RedirectLink points at the
        // invoice's own page.
        Assert.Equal($"/jupyter/Invoice?id={alone.Id}", ((BPMN.BPMNExecuteResult)xInvoiceTool.SetInvoiceResult(alone.Id, InvoiceState.Cancel, context).Data!).RedirectLink);
        Assert.Equal(InvoiceState.Cancel, context.Set<xInvoice>().AsNoTracking().Single(a => a.Id == alone.Id).State);
    }
}
