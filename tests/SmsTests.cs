/*
 * Checks that SendToQueue splits a comma-separated recipient list, trims each entry and queues one
 * row per non-blank number, while an empty list still succeeds.
 */
using velvoLix.Model.Common;
using velvoLix.Service.Common;

namespace tests;

public class SmsTests
{
    [Fact]
    public void SendToQueueWritesOneRowPerNumberAndSkipsEmptyOnes()
    {
        using var context = Db.Create();
        Assert.True(new xSMSService(context).SendToQueue("0912, ,0913 ", "hi", SMSType.SMS).IsSucced);
        Assert.True(new xSMSService(context).SendToQueue("", "hi", SMSType.SMS).IsSucced);

        Assert.Equal(new[] { "0912", "0913" }, new xSMSService(context).OrderBy(a => a.To).ToList(a => a.To));
    }
}
