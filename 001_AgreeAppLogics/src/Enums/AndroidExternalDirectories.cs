/*
 * Numbered 1 to 12 in order, so inserting a member shifts every later value, and zero is
 * undefined.
 */
namespace AgreeApp.Logics.Enums;

public enum AndroidExternalDirectories
{
    DirectoryAlarms = 1,
    DirectoryAudiobooks,
    DirectoryDcim,
    DirectoryDocuments,
    DirectoryDownloads,
    DirectoryMovies,
    DirectoryMusic,
    DirectoryNotifications,
    DirectoryPictures,
    DirectoryPodcads,
    DirectoryRingtones,
    DirectoryScreenshots,
}
