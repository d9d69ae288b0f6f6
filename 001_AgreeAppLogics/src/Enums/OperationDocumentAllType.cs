/*
 * Document-fetch kind: 1 gets documents, 2 gets signed documents; 0 is unnamed.
 */
namespace AgreeApp.Logics.Enums
{
    public enum OperationDocumentAllType
    {
        GetDocument = 1,
        GetSignedDocument = 2,
    }
}
