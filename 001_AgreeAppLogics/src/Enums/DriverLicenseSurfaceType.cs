/*
 * License sides, Front 1 and Back 2, so zero is undefined.
 */
namespace AgreeApp.Logics.Enums;

public enum DriverLicenseSurfaceType
{
    Front = 1,
    Back = 2
}
