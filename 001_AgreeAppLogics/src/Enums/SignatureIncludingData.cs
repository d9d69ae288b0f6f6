/*
 * Whether signature data is included: Include is 1, NotInclude is 0 and the default.
 */
namespace AgreeApp.Logics.Enums
{
    public enum SignatureIncludingData
    {
        Include = 1,
        NotInclude = 0,
    }
}
