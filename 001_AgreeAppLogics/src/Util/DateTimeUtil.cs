/*
 * Converts times between zones and converts between strings and DateTime values using named
 * formats. Zone lookups and conversions catch exceptions and fall back to UTC, to the input
 * unchanged or to the current UTC time, so callers get a value instead of an error. The formatting
 * and parsing methods share one switch that yields the format and culture, so a value formatted
 * with a type parses back with the same type.
 */
using System.Globalization;
using AgreeApp.Logics.Enums;

namespace AgreeApp.Logics.Util;

public static class DateTimeUtil
{
    public static DateTime? ChangeTimeZone(DateTime? dateTime, TimeZoneInfo? sourceTimeZone, TimeZoneInfo? destinationTimeZone)
    {
        // Any null argument returns the input unchanged, so a missing zone means no conversion at
        // all.
        if (dateTime == null || sourceTimeZone == null || destinationTimeZone == null)
        {
            return dateTime;
        }

        try
        {
            // ConvertTime throws when the value's Kind conflicts with the source zone, for example
            // a Local value with a non-local source zone, and the original value is then returned.
            return TimeZoneInfo.ConvertTime(dateTime.Value, sourceTimeZone, destinationTimeZone);
        }
        catch (Exception)
        {
        }

        return dateTime;
    }

    public static TimeZoneInfo TryFindSystemTimeZoneById(string idTimeZone)
    {
        try
        {
            // An id the platform doesn't know throws, and the caller then gets UTC instead of the
            // requested zone.
            return TimeZoneInfo.FindSystemTimeZoneById(idTimeZone);
        }
        catch (Exception)
        {
        }

        return TimeZoneInfo.Utc;
    }

    /// <summary>
    /// Convert DateTime to String with Format type of DateFormatType enum
    /// </summary>
    /// <param name="dateTime">Date need to convert</param>
    /// <param name="dateFormatType">DateFormatType</param>
    /// <returns></returns>
    public static string? ConvertDateTimeWithFormat(DateTime? dateTime, DateFormatType dateFormatType)
    {
        (string, CultureInfo) formatCulture = GetFormatAndCultureInfoFromDateFormatType(dateFormatType);
        // A null date returns null rather than an empty string.
        return (dateTime == null) ? null : dateTime.Value.ToString(formatCulture.Item1, formatCulture.Item2);
    }

    /// <summary>
    /// Convert string to DateTime with Format type is DateFormatType enum
    /// </summary>
    /// <param name="dateTime">String DateTime need convert</param>
    /// <param name="dateFormatType">DateFormatType</param>
    /// <returns></returns>
    public static DateTime? ConvertDateTimeFormatToDateTime(string dateTime, DateFormatType dateFormatType)
    {
        (string, CultureInfo) formatCulture = GetFormatAndCultureInfoFromDateFormatType(dateFormatType);
        // Parsing is exact: for YearMonthDay a one-digit month or day fails, as does surrounding
        // whitespace, and null is returned.
        if (DateTime.TryParseExact(dateTime, formatCulture.Item1, formatCulture.Item2, DateTimeStyles.None, out var outputDate))
        {
            return outputDate;
        }
        return null;
    }

    public static (string, CultureInfo) GetFormatAndCultureInfoFromDateFormatType(DateFormatType dateFormatType)
    {
        // These defaults also cover any enum value not listed below, giving yyyy/MM/dd with the
        // invariant culture.
        string format = "yyyy/MM/dd";
        CultureInfo culture = CultureInfo.InvariantCulture;
        switch (dateFormatType)
        {
            case DateFormatType.YearMonthDay:
                format = "yyyy/MM/dd";
                break;
            case DateFormatType.YearMonthDayJP:
                format = "yyyy年M月d日";
                break;
            case DateFormatType.DayMonthYear:
                format = "dd/MM/yyyy";
                break;
            case DateFormatType.MonthDayYear:
                format = "MM/dd/yyyy";
                break;
            case DateFormatType.GGEMonthDayJP:
                // "gg" is the era name and "y" the year within that era, which needs the Japanese
                // calendar set on the culture below to produce era-based years.
                format = "ggy年M月d日";
                culture = new CultureInfo("ja-JP")
                {
                    DateTimeFormat = { Calendar = new JapaneseCalendar() }
                };
                break;
            case DateFormatType.DayMonthYearEN:
                format = "dd MMM yyyy";
                culture = new CultureInfo("en-US");
                break;
            case DateFormatType.MonthDayYearEN:
                format = "MMM dd yyyy";
                culture = new CultureInfo("en-US");
                break;
        }
        return (format, culture);
    }

    public static DateTime GetCurrentTimeInJapan()
    {
        var timeZoneInfo = TryFindSystemTimeZoneById("Asia/Tokyo");

        try
        {
            // If the Tokyo lookup fell back to UTC, this simply returns the current UTC time.
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZoneInfo);
        }
        catch (Exception)
        {
        }

        return DateTime.UtcNow;
    }
}
