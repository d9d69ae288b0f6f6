/*
 * Keys for the version display mode; because they are consts, their values compile into each
 * caller.
 */
namespace AgreeApp.Logics.Configurations;

public static class VersionDisplayModeConfig
{
    public const string Version1 = "ver1";

    public const string Version2 = "ver2";

    public const string DefaultMode = Version1;
}
