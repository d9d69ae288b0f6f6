/*
 * Verification use: Requested is 1, NotRequested is 0 and the default.
 */
namespace AgreeApp.Logics.Enums
{
    public enum VerificationUseType
    {
        Requested = 1,
        NotRequested = 0,
    }
}
