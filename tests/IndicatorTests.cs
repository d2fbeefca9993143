using velvoLix.Model.Common;
using velvoLix.Service.Infrastructure.Indicator;

namespace tests;

public class IndicatorTests
{
    [Fact]
    public void DeleteIsRefusedWhileDetailsExist()
    {
        using var context = Db.Create();
        var used = Db.Add(context, new xIndicator { Title = "used" });
        var unused = Db.Add(context, new xIndicator { Title = "unused" });
        Db.Add(context, new xIndicatorDetail { xIndicatorId = used.Id });

        Assert.False(new xIndicatorService(context).Delete(used).IsSucced);
        Assert.True(new xIndicatorService(context).Delete(unused).IsSucced);
    }
}
