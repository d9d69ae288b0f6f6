/*
 * Certification indicator: 0 means not specified, 1 means specified.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsCertification
    {
        NotSpecified = 0,
        Specified = 1,
    }
}
