/*
 * Parses ISO 8601 duration strings such as "P1DT2H" with a single pattern. One method returns a
 * TimeSpan and the other returns an xResult carrying Persian text for the period. Both methods use
 * the same group numbering. The first folds years and months into days, while the second keeps
 * every part separate for display.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.IdentityModel.Tokens;
using xBasic.Common;

namespace xBasic.Convert
{
    public static class TimeSpanConvert
    {
        public static TimeSpan ParseIso8601Duration(string isoDuration)
        {
            // An empty string returns zero without running the pattern.
            if (isoDuration == "")
                return TimeSpan.Zero;

            // Groups 1 to 6 are years, months, days, hours, minutes and seconds. "M" before "T"
            // means months and after "T" means minutes. Every part is optional, so "P" or "PT"
            // match and give zero. Only whole numbers match, so "PT1.5S" fails. IgnoreCase also
            // accepts "p1d".
            var regex = new Regex(@"^P(?:(\d+)Y)?(?:(\d+)M)?(?:(\d+)D)?(?:T(?:(\d+)H)?(?:(\d+)M)?(?:(\d+)S)?)?$",
                                  RegexOptions.IgnoreCase);

            var match = regex.Match(isoDuration);

            if (!match.Success)
                throw new FormatException("فرمت ورودی ISO 8601 نامعتبر است.");

            int years = match.Groups[1].Value.IsNullOrEmpty() ? 0 : int.Parse(match.Groups[1].Value);
            int months = match.Groups[2].Value.IsNullOrEmpty() ? 0 : int.Parse(match.Groups[2].Value);
            // Years count as 365 days and months as 30 days, so "P1Y2M3D" gives 3 + 365 + 60 = 428
            // days.
            int days = (match.Groups[3].Value.IsNullOrEmpty() ? 0 : int.Parse(match.Groups[3].Value)) + (years * 365) + (months * 30);
            int hours = match.Groups[4].Value.IsNullOrEmpty() ? 0 : int.Parse(match.Groups[4].Value);
            int minutes = match.Groups[5].Value.IsNullOrEmpty() ? 0 : int.Parse(match.Groups[5].Value);
            int seconds = match.Groups[6].Value.IsNullOrEmpty() ? 0 : int.Parse(match.Groups[6].Value);

            // The constructor carries oversized components into larger units, so "PT90M" becomes 1
            // hour 30 minutes.
            return new TimeSpan(days, hours, minutes, seconds);
        }

        public static xResult ParseIso8601DurationTest(string? isoDuration)
        {
            var regex = new Regex(@"^P(?:(\d+)Y)?(?:(\d+)M)?(?:(\d+)D)?(?:T(?:(\d+)H)?(?:(\d+)M)?(?:(\d+)S)?)?$",
                                  RegexOptions.IgnoreCase);

            // Null becomes "", which cannot match because the pattern requires a leading "P".
            // Empty input therefore fails here, unlike in ParseIso8601Duration.
            var match = regex.Match(isoDuration ?? "");

            // A mismatch is reported as a failed xResult with InternalServerError instead of an
            // exception.
            if (!match.Success)
                return new xResult(false, HttpStatusCode.InternalServerError, "فرمت ورودی ISO 8601 نامعتبر است.");


            int years = match.Groups[1].Value.IsNullOrEmpty() ? 0 : int.Parse(match.Groups[1].Value);
            int months = match.Groups[2].Value.IsNullOrEmpty() ? 0 : int.Parse(match.Groups[2].Value);
            int days = match.Groups[3].Value.IsNullOrEmpty() ? 0 : int.Parse(match.Groups[3].Value);
            int hours = match.Groups[4].Value.IsNullOrEmpty() ? 0 : int.Parse(match.Groups[4].Value);
            int minutes = match.Groups[5].Value.IsNullOrEmpty() ? 0 : int.Parse(match.Groups[5].Value);
            int seconds = match.Groups[6].Value.IsNullOrEmpty() ? 0 : int.Parse(match.Groups[6].Value);

            // Each nonzero part is written with its Persian unit word and a trailing space, and
            // the closing word comes last. Zero parts are left out. "P1DT2H" gives "1 روز 2 ساعت
            // بعد", with two spaces before the last word.
            return new xResult(true, HttpStatusCode.OK, $"{(years == 0 ? "" : $"{years} سال ")}{(months == 0 ? "" : $"{months} ماه ")}{(days == 0 ? "" : $"{days} روز ")}{(hours == 0 ? "" : $"{hours} ساعت ")}{(minutes == 0 ? "" : $"{minutes} دقیقه ")}{(seconds == 0 ? "" : $"{seconds} ثانیه ")} بعد");
            
        }

    }
}
