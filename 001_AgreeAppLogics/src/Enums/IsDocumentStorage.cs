/*
 * Document storage flag: No is 0, Yes is 1, No being the default.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsDocumentStorage
    {
        No = 0,
        Yes = 1,
    }
}
