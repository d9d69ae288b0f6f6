/*
 * Values are not in size order: HalfYear is 6, which is below Week's 7.
 */
namespace AgreeApp.Logics.Enums;

public enum CreateAtFrom
{
    Week = 7,
    Month = 30,
    HalfYear = 6,
}
