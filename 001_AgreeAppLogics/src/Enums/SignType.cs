/*
 * Signing methods numbered 0 to 3, with RealSeal as the zero default.
 */
namespace AgreeApp.Logics.Enums
{
    public enum SignType
    {
        RealSeal = 0,
        Contract = 1,
        MyNumber = 2,
        FaceToFace = 3
    }
}
