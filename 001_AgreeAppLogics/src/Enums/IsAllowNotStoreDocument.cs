/*
 * Flag for allowing a document to be left unstored: No is 0, Yes is 1.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsAllowNotStoreDocument
    {
        No = 0,
        Yes = 1,
    }
}
