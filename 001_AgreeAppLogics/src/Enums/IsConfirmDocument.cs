/*
 * Document confirmation flag, 0 or 1; the member for 1 repeats the enum's own name.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsConfirmDocument
    {
        NotConfirmDocument = 0,

        IsConfirmDocument = 1,
    }
}
