/*
 * Period choices numbered 0 to 3; the default zero is AllPeriod.
 */
namespace AgreeApp.Logics.Enums;

public enum DocumentSearchPeriod
{
    AllPeriod = 0,
    Last7Days = 1,
    Last30Days = 2,
    Last6Months = 3
}
