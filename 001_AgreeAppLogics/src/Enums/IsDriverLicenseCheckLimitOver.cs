/*
 * Whether the driver-license check limit is over: No 0, Yes 1.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsDriverLicenseCheckLimitOver
    {
        No = 0,
        Yes = 1,
    }
}
