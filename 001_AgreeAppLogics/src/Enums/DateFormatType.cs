/*
 * Seven formats numbered 1 to 7, so the default zero names none of them.
 */
namespace AgreeApp.Logics.Enums;

public enum DateFormatType
{
    YearMonthDay = 1,
    YearMonthDayJP = 2,
    DayMonthYear = 3,
    MonthDayYear = 4,
    GGEMonthDayJP = 5,
    DayMonthYearEN = 6,
    MonthDayYearEN = 7
}
