/*
 * Whether the TsPdf can be downloaded: 0 not downloadable, 1 downloadable.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsTsPdfDownload
    {
        NotDownloadable = 0,
        Downloadable = 1,
    }
}
