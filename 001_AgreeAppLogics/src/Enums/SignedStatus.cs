/*
 * Signed states with gaps in the numbering: 0, 1, 2, 5, and 99 for Signed.
 */
namespace AgreeApp.Logics.Enums
{
    public enum SignedStatus
    {
        WorkflowRejected = 0,
        Unopened = 1,
        OpenedButUnsigned = 2,
        EnvelopeSignRejected = 5,
        Signed = 99,
    }
}
