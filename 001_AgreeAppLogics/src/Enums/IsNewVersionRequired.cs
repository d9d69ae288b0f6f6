/*
 * How strongly a new version is asked for: 0 optional, 1 required.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsNewVersionRequired
    {
        Optional = 0,
        Required = 1,
    }
}
