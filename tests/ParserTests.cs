using System.Globalization;
using Microsoft.AspNetCore.Http;
using velvoLix.Model.Portal;
using xBasic.Date;
using xLogic.Parser;
using xLogic.ServiceTools.Common;

namespace tests;

public class ParserTests
{
    private static string Run(string input, bool skipOnError = true)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        using var context = Db.Create();
        return xParser.ProcessInput(input, context, new ShamsiDateConvertor(), new DefaultHttpContext(), SkipOnError: skipOnError);
    }

    [Fact]
    public void FunctionLanguageEvaluatesNestedCallsVariablesConditionsAndQuotedArguments()
    {
        Assert.Equal("Total: 15", Run("xSetVar(n, 5)Total: xSum(xGetVar(n), 10)"));
        Assert.Equal("1.5|aXc|x", Run("xDevide(xMultiply(3, 4), 8)|xReplace(abc, b, X)|xTrim(--x--, -)"));
        Assert.Equal("<p>a,b(c)</p><p></p>", Run("<p>xConcat(\"a,b\", \"(c)\")</p><p>xFoo(1)</p>"));
        Assert.Equal("big / 2 / true", Run("xIf(3 > 2, big, small) / xSwitch(b, a, 1, b, 2, other) / xAnd(1 == 1, xNot(false))"));
        Assert.Equal("green", Run("xSetArray(arr, red, green, blue)xGetArray(arr, 1)"));
        Assert.Equal("88aab3ede8d3adf94d26ab90d3bafd4a2083070c3bcce9c014ee04a443847c0b", Run("xComputeHmacSha256(hello, secret)"));
    }

    [Fact]
    public void AFailingFunctionIsDroppedUnlessSkipOnErrorIsOff()
    {
        Assert.Equal("after", Run("xErrorIf(1==1, boom)after"));
        Assert.Equal("boom", Assert.Throws<Exception>(() => Run("xErrorIf(1==1, boom)after", skipOnError: false)).Message);
    }

    [Fact]
    public void PageSetModelLoadsThePageModelAndNothingWithoutOne()
    {
        var reportId = Guid.NewGuid();
        var page = new xViewPage { xModelId = reportId, ModelColumns = "Title Code", ModelCondition = "Id = @Id", ModelConditionValue = "Id=xQS(id)" };

        Assert.Equal($"xSetModel(model, {reportId}, \"Title Code\", false, \"Id = @Id\", \"Id\", xQS(id))", page.GetPageSetModel());
        Assert.Equal("", new xViewPage().GetPageSetModel());
    }
}
