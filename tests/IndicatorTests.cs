/*
 * Tests xIndicator: Delete is refused while any xIndicatorDetail refers to the indicator.
 * CreateNewById issues serial numbers from the indicator's Format, with Today fixing the current
 * Shamsi date, and saves each number as a detail unless isSaveChange is false.
 */
using Microsoft.EntityFrameworkCore;
using velvoLix.Model.Common;
using velvoLix.Service.Infrastructure.Indicator;
using xBasic.Date;
using xBasic.Interface;
using xLogic.ServiceTools.Common;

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

    /// <summary>Shamsi dates whose today is the given one.</summary>
    class Today(string now) : ShamsiDateConvertor, IDateConvertor
    {
        /// <summary>
        /// Only Now is replaced; every other conversion comes from ShamsiDateConvertor, since the
        /// class re-implements IDateConvertor with this one member explicit.
        /// </summary>
        string IDateConvertor.Now() => now;
    }

    [Fact]
    public void SerialNumbersCountInTheirFormatAndStartAgainInANewPeriod()
    {
        using var context = Db.Create();
        // The counter starts at 5 and steps by 2, and IsResetCOCF restarts it when the period
        // changes. The format mixes date tokens, a three-digit counter and an xConcat call that is
        // evaluated to AB.
        var indicator = Db.Add(context, new xIndicator { Title = "letters", Format = "{yyyy}/{yy}/{M}/{MM}/{d}/{dd}-{counter:000}-xConcat(A,B)", StartCounter = 5, StepCounter = 2, IsResetCOCF = true });
        string Issue(string now, bool isSaveChange = true) =>
            (string)xIndicatorServiceTool.CreateNewById(context, indicator.Id, Guid.NewGuid(), IndicatorType.Finance, isSaveChange, dateConvertor: new Today(now)).Data!;

        // Today 1403/01/05 gives yyyy 1403, yy 03, M 1, MM 01, d 5, dd 05 and counter 005.
        Assert.Equal("1403/03/1/01/5/05-005-AB", Issue("1403/01/05 10:00:00"));
        // Same period, so 5 + 2 gives 007.
        Assert.Equal("1403/03/1/01/5/05-007-AB", Issue("1403/01/05 11:00:00"));
        // Month 02 counts as a new period, so the counter restarts at 005 instead of going on to
        // 009.
        Assert.Equal("1403/03/2/02/1/01-005-AB", Issue("1403/02/01 10:00:00"));

        // Issued with isSaveChange false inside a transaction that is disposed without commit, so
        // neither the detail nor the counter may persist.
        using (context.Database.BeginTransaction())
            Issue("1403/02/02 10:00:00", false);
        context.ChangeTracker.Clear();
        // LastNumber stays at 5, the value left by the restart.
        Assert.Equal(5, new xIndicatorService(context).GetById(indicator.Id)!.LastNumber);
        // Characters 18 to 20 of each stored format are the counter, because the date part before
        // it is always 18 characters for these dates; only the three saved issues appear.
        Assert.Equal(new[] { "005", "007", "005" },
            context.Set<xIndicatorDetail>().AsNoTracking().OrderBy(a => a.CreatedOn).Select(a => a.Format!.Substring(18, 3)));
    }
}
