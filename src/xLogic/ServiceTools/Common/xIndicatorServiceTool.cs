/*
 * Issues the next number of a numbering scheme. It works out the counter from the scheme's last
 * issued number and fills the scheme's format template with that counter and today's date parts.
 * It then records the issue as a detail row and passes the text through the expression parser.
 * CreateNewById only loads the scheme and hands off to CreateNew, which calls GenerateFromFormat
 * twice: once to rebuild the previous text for the reset check, and once for the new text. The
 * scheme's LastNumber and LastFormat are the state shared between issues, so they are updated
 * after the detail row is inserted, both under the caller's transaction.
 */
using xBasic.Common;
using xBasic.Interface;
using velvoLix.Model.Common;
using velvoLix.Service.Infrastructure.Indicator;
using velvoLix.Basic;
using velvoLix.Service.Module.Flow;
using Microsoft.EntityFrameworkCore.Storage;

namespace xLogic.ServiceTools.Common;

public static class xIndicatorServiceTool
{
    /// <summary>
    /// Fills date and counter placeholders by scanning for each '{', reading up to the next '}',
    /// and replacing every occurrence of that token in the whole string. Unknown tokens are left as
    /// written, and a brace preceded by '$' is skipped so those expressions reach the parser
    /// untouched. Every unskipped '{' needs a later '}', or the inner scan runs past the end.
    /// Example: with number 12, "No-{counter:D4}" becomes "No-0012".
    /// </summary>
    private static string GenerateFromFormat(string Format, int number,IDateConvertor dateConvertor)
    {
        var i = 0;
        int ind;
        var str = Format;
        var now = dateConvertor.Now();
        // Assumes Now() returns text whose first space-separated part is year/month/day. {yy}
        // takes the third and fourth characters of the year, so it needs a four-digit year.
        var StrYear = now.Split(" ")[0].Split("/")[0];
        var StrMonth = now.Split(" ")[0].Split("/")[1];
        var StrDay = now.Split(" ")[0].Split("/")[2];

        while ((ind = str.IndexOf("{", i, StringComparison.Ordinal)) != -1)
        {
            if (ind != 0 && str[ind - 1] == '$')
            {
                i = ind + 1;
            }
            else
            {
                var EndInd = ind + 1;
                while (str[EndInd] != '}') EndInd++;
                var FormatItem = str.Substring(ind, EndInd - ind + 1);
                if (FormatItem == "{yy}")
                {
                    str = str.Replace("{yy}", StrYear[2] + "" + StrYear[3]);
                }
                else if (FormatItem == "{yyyy}")
                {
                    str = str.Replace("{yyyy}", StrYear);
                }
                else if (FormatItem == "{M}")
                {
                    // {M} and {d} drop a leading zero through int.Parse, so a month of "05" gives
                    // "5", while {MM} and {dd} keep the text as returned.
                    str = str.Replace("{M}", int.Parse(StrMonth).ToString());
                }
                else if (FormatItem == "{MM}")
                {
                    str = str.Replace("{MM}", StrMonth);
                }
                else if (FormatItem == "{d}")
                {
                    str = str.Replace("{d}", int.Parse(StrDay).ToString());
                }
                else if (FormatItem == "{dd}")
                {
                    str = str.Replace("{dd}", StrDay);
                }
                else if (FormatItem == "{counter}")
                {
                    str = str.Replace("{counter}", number.ToString());
                }
                else if (FormatItem.StartsWith("{counter:"))
                {
                    // The part after the colon, minus the closing brace, is used as a .NET numeric
                    // format string, so {counter:D4} pads to four digits.
                    str = str.Replace(FormatItem, number.ToString(FormatItem.Split(":")[1].TrimEnd('}')));
                }

                // Scanning resumes one past the token's start in the changed string, because the
                // replacement text can be shorter or longer than the token.
                i = ind + 1;
            }
        }

        return str;
    }

    public static xResult CreateNew(xContext context, xIndicator xIndicator, Guid requestedId, IndicatorType type,
        bool isSaveChange = true, IDbContextTransaction? transaction = null,IDateConvertor? dateConvertor=null)
    {
        if (dateConvertor is null) dateConvertor = new xBasic.Date.ShamsiDateConvertor();

        int ctr;

        // Without a usable last number, the old value is set one step below the start, so the
        // first issue lands exactly on StartCounter: start 1 and step 1 give old 0 and new 1.
        var CounterOldValue = xIndicator.LastNumber is not null
                                 && xIndicator.LastNumber >= xIndicator.StartCounter
            ? xIndicator.LastNumber.Value
            : xIndicator.StartCounter - xIndicator.StepCounter;

        // Because && binds tighter than ||, the counter carries on whenever reset is off. With
        // reset on, it carries on only if rebuilding the old number with today's date reproduces
        // LastFormat. Any date part in the format that changed since the last issue makes the
        // texts differ, so the counter restarts at StartCounter.
        if (!xIndicator.IsResetCOCF || !string.IsNullOrEmpty(xIndicator.LastFormat) &&
            xIndicator.LastFormat == GenerateFromFormat(xIndicator.Format, CounterOldValue,dateConvertor))
            ctr = CounterOldValue + xIndicator.StepCounter;
        else
            ctr = xIndicator.StartCounter;

        var Value = GenerateFromFormat(xIndicator.Format, ctr, dateConvertor);
        var data = new xIndicatorDetail()
        {
            xIndicatorId = xIndicator.Id,
            Type = type,
            Format = Value,
            RequestedId = requestedId
        };
        Guid? EntryId = null;
        Guid? xFormId = null;

        //تعیین ورودی
        if (type == IndicatorType.Process)
        {
            // For a process request, the entry and form ids come from the flow and its process
            // version, and First throws if no row matches requestedId. Types other than Process
            // and Form leave both ids null for the parser.
            var item = new xFlowService(context).Where(a => a.Id == requestedId).ToList(a => new
                { EntryId = (Guid)a.EntryId, xFormId = (Guid)a.xProcessVersion.xFormId }).First();
            EntryId = item.EntryId;
            xFormId = item.xFormId;
        }
        else if (type == IndicatorType.Form)
        {
            var item = new xFormEntryService(context).Where(a => a.Id == requestedId).ToList(a => new
                { EntryId = a.EntryId, xFormId = a.xFormId }).First();
            EntryId = item.EntryId;
            xFormId = item.xFormId;
        }


        // The detail row stores the raw formatted text, before parsing, and its insert is checked
        // before the scheme itself is changed.
        var result = new xIndicatorDetailService(context).Insert(data, false, transaction:transaction);
        if (!result.IsSucced) return result;
        // LastFormat keeps the number as the format made it, before the parser, so that the next
        // issue compares like with like; the caller's transaction is left to the caller.
        xIndicator.LastFormat = Value;
        Value = Parser.xParser.ProcessInput(Value, xFormId, EntryId, context, dateConvertor, httpContext: null, isSaveChange: false,
            transaction: transaction);
        xIndicator.LastNumber = ctr;
        // The scheme is saved only at this point, so a failed insert leaves LastNumber and
        // LastFormat as they were. The parsed text is what the caller gets back in Data.
        result = new xIndicatorService(context).Update(xIndicator, isSaveChange, transaction:transaction);
        if (!result.IsSucced) return result;
        //معتبر است Result
        return new xResult()
        {
            IsSucced = true,
            StatusCode = System.Net.HttpStatusCode.OK,
            Description = "اندیکاتور با موفقیت صادر شد",
            Data = Value
        };
    }

    /// <summary>
    /// Loads the scheme by id and issues from it with the same options.
    /// </summary>
    public static xResult CreateNewById(xContext context, Guid xIndicatorId, Guid requestedId, IndicatorType type,
        bool isSaveChange = true, IDbContextTransaction? transaction = null, IDateConvertor? dateConvertor=null)
    {
        var xIndicatorResult = new xIndicatorService(context).GetById(xIndicatorId);
        return CreateNew(context, xIndicatorResult, requestedId, type, isSaveChange, transaction, dateConvertor: dateConvertor);
    }
}
