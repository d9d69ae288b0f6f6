/*
 * Driver-license check progress: 0 incomplete, 1 completed.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsDriverLicenseChecked
    {
        Incomplete = 0,
        Completed = 1,
    }
}
