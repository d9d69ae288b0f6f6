/*
 * Template use: Use is 1, DoNotUse is 2; the default 0 matches neither.
 */
namespace AgreeApp.Logics.Enums
{
    public enum UseTemplate
    {
        Use = 1,
        DoNotUse = 2,
    }
}
