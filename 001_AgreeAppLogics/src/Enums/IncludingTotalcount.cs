/*
 * Flag for including the total count; None is 0, so it is the default.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IncludingTotalcount
    {
        Include = 1,
        None = 0,
    }
}
