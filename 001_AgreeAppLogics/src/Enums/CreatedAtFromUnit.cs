/*
 * Units numbered 1 to 3; zero, the default, is not a member.
 */
namespace AgreeApp.Logics.Enums;

public enum CreatedAtFromUnit
{
    Day = 1,
    Month = 2,
    Year = 3,
}
