/*
 * Signature positions per document: 0 single, 1 multiple.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsMultiSignPositionDocument
    {
        SingleSignaturePosition = 0,
        MultipleSignaturePosition = 1,
    }
}
