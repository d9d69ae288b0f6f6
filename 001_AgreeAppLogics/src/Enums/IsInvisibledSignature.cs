/*
 * Invisible-signature setting: NotInvisibleSignature is 0, InvisibleSignature is 1.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsInvisibledSignature
    {
        NotInvisibleSignature = 0,
        InvisibleSignature = 1,
    }
}
