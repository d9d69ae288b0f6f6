/*
 * Display mode numbers sit one below the names: Version1 is 0, Version2 is 1.
 */
namespace AgreeApp.Logics.Enums
{
    public enum VersionDisplayMode
    {
        Version1 = 0,
        Version2 = 1,
    }
}
