/*
 * Runs three ISMSService panels and the sending queue against servers from OutsideServers, which
 * record every message they receive in Sms. Servers points all panel addresses, including
 * Kavenegar.KavenegarApi.BaseAddress, at those servers. It also sets the credentials and line, and
 * a login template with two tokens.
 */
using Stubs;
using velvoLix.Basic;
using velvoLix.Model.Common;
using velvoLix.Service.Common;
using xBasic.SMS;

namespace tests;

/// <summary>
/// The SMS panels against the local stand-in of their servers.
/// </summary>
[Collection("xApp")]
public class SmsPanelTests
{
    static OutsideServers Servers()
    {
        var servers = new OutsideServers().Start();
        xAppSettings.IPPanel_BaseAddress = xAppSettings.NeginErtebat_BaseAddress = xAppSettings.Kavenegar_BaseAddress = Kavenegar.KavenegarApi.BaseAddress = servers.BaseAddress;
        (xAppSettings.SMSPanel_ApiKey, xAppSettings.SMSPanel_UserName, xAppSettings.SMSPanel_Password, xAppSettings.SMSPanel_LineNumber) = ("key", "user", "pass", "3000");
        xAppSettings.SMSPanel_Template_LoginCode = "code @token1 for @token2";
        return servers;
    }

    [Fact]
    public void EachPanelSendsTextTemplatesAndCallsAndReadsTheDelivery()
    {
        using var servers = Servers();
        // The lookup text "1234, Ali" supplies @token1 and @token2, so the servers receive "code
        // 1234 for Ali".
        var lookup = new xSMS { To = "0912", Text = "1234, Ali", Type = SMSType.SMSLookup, LookupType = LookupType.Login };
        var text = new xSMS { To = "0913", Text = "hello", Type = SMSType.SMS };
        var call = new xSMS { To = "0914", Text = "your code is 5", Type = SMSType.Call };

        // Each panel gets one kind of message: a template lookup, plain text, and a call; each
        // must send and then read back delivery.
        foreach (var (panel, sms) in new (velvoLix.Interface.ISMSService, xSMS)[] { (new IPPanelService(), lookup), (new NeginErtebatService(), text), (new KavenegarService(), call) })
        {
            Assert.True(panel.Send(sms).IsSucced);
            Assert.True(sms.IsSend);
            Assert.True(panel.Status(sms).IsSucced);
            Assert.True(sms.Delivered);
        }
        // Ordering by the Id the servers gave each record lists the messages in the order they
        // were sent.
        Assert.Equal(new[] { "IPPanel sms 0912 code 1234 for Ali", "NeginErtebat sms 0913 hello", "Kavenegar call 0914 your code is 5" },
            servers.Sms.Values.OrderBy(a => a.Id).Select(a => $"{a.Panel} {a.Kind} {a.Receptor} {a.Message}"));
    }

    [Fact]
    public void AFailedPanelAnswerCountsOneTryAndAnUnknownMessageIsNotDelivered()
    {
        using var servers = Servers();
        // The "/none" suffix sends both panels to a path that answers 404; one Send records one
        // try, IsSend stays false and Status is 404.
        xAppSettings.IPPanel_BaseAddress = xAppSettings.NeginErtebat_BaseAddress = servers.BaseAddress + "/none";
        foreach (var panel in new velvoLix.Interface.ISMSService[] { new IPPanelService(), new NeginErtebatService() })
        {
            var sms = new xSMS { To = "0912", Text = "hello", Type = SMSType.SMS };
            panel.Send(sms);
            Assert.Equal((false, 1, 404), (sms.IsSend, sms.NumberOfTry, sms.Status));
        }

        // The servers know no message "1"; Status still succeeds but records DeliveryState
        // "InvalidMessageId" and Delivered false.
        var unknown = new xSMS { MessageId = "1" };
        Assert.True(new KavenegarService().Status(unknown).IsSucced);
        Assert.Equal(("InvalidMessageId", false), (unknown.DeliveryState, unknown.Delivered));
    }

    [Fact]
    public void TheSendingJobSendsTheDueRowsThroughTheChosenPanelAndSavesTheAnswer()
    {
        using var servers = Servers();
        using var context = Db.Create();
        new xSMSService(context).SendToQueue("0912", "now", SMSType.SMS);
        // The second row is due an hour from now, so only the first is due when the queue runs.
        new xSMSService(context).SendToQueue("0913", "later", SMSType.SMS, timeToSend: DateTime.UtcNow.AddHours(1));
        // SMSPanel_Type "none" selects no panel and nothing is sent; "ippanel" then sends the one
        // due row.
        xAppSettings.SMSPanel_Type = "none";
        Assert.Equal(0, new xSMSSender(context).SendQueue());
        xAppSettings.SMSPanel_Type = "ippanel";

        Assert.Equal(1, new xSMSSender(context).SendQueue());

        // Clearing the tracker makes the rows below come from what SendQueue saved.
        context.ChangeTracker.Clear();
        var rows = new xSMSService(context).OrderBy(a => a.To).ToList();
        // Ordered by To, "0912" comes first; its MessageId is the id of the one record on the
        // servers.
        Assert.Equal((true, servers.Sms.Values.Single().Id.ToString()), (rows[0].IsSend, rows[0].MessageId));
        Assert.False(rows[1].IsSend);
        // A second run finds nothing: the sent row is not sent again and the other row is not yet
        // due.
        Assert.Equal(0, new xSMSSender(context).SendQueue());
    }
}
