/*
 * Whether the driver-license check is used: 0 not required, 1 required.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsDriverLicenseCheckUse
    {
        NoRequired = 0,
        Required = 1,
    }
}
