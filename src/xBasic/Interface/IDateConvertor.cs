/*
 * Converts DateTime values to several text forms, parses text back with ToDateTime, and names the
 * four seasons.
 */
using System;

namespace xBasic.Interface
{
    /// <summary>
    /// Numbered from 1, so default(Season), which is 0, is not a named member.
    /// </summary>
    public enum Season
    {
        Sprint = 1,
        Summer = 2,
        Autumn = 3,
        Winter = 4,
    }

    public interface IDateConvertor
    {
        string Now();
        DateTime ToDateTime(string datetext);
        string ToDateYear(DateTime datetime);
        string ToDateSeason(DateTime datetime);
        string ToDateText(DateTime datetime);
        string ToTimeText(DateTime datetime);
        string ToWeekNu(DateTime datetime);
        string ToText(DateTime datetime);
        string ToFormatedText(DateTime datetime);
        string ToToFullText(DateTime datetime);
    }
}
