/*
 * Two delivery forms, 1 and 2, so the default zero matches neither.
 */
namespace AgreeApp.Logics.Enums;

public enum DownloadType
{
    DataUriScheme = 1,
    DownloadUrl = 2
}
