/*
 * Platform codes: Android is 1, iOS is 2; the default 0 matches neither.
 */
namespace AgreeApp.Logics.Enums
{
    public enum PlatformType
    {
        Android = 1,
        iOS = 2,
    }
}
