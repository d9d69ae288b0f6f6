/*
 * Opens the platform share sheet for one file, several files or a URL through the MAUI Share API.
 * File paths are resolved against the app data directory. On a tablet that is not Android, each
 * request gets a zero-sized anchor rectangle at y 20; on every other device it gets Rect.Zero. On
 * Android, URL sharing sets a subject instead of a title and sets no bounds.
 */
using Microsoft.Maui.ApplicationModel.DataTransfer;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Util;

namespace AgreeApp.Logics.Service.Implements.Common;

/// <summary>
/// 共有サービス
/// </summary>
public class SharingService : ISharingService
{
    /// <summary>
    /// ファイル共有
    /// </summary>
    /// <param name="path">ファイルパス</param>
    /// <param name="title">タイトル</param>
    /// <returns></returns>
    public async Task ShareFileAsync(string path, string title)
    {
        // Path.Combine returns the second argument unchanged when it is already rooted, so an
        // absolute path is shared as given.
        string fullPath = Path.Combine(FileSystem.AppDataDirectory, path);

        // Example: with IsAndroidPlatform false and IsTablet true, the anchor is a 0x0 rect at (0,
        // 20); on a phone or on Android it is Rect.Zero.
        var shareFileRequest = new ShareFileRequest
        {
            Title = title,
            File = new ShareFile(fullPath),
            PresentationSourceBounds = !CommonUtilities.IsAndroidPlatform && CommonUtilities.IsTablet ? new Rect(x: 0, y: 20, width:0, height:0) : Rect.Zero
        };

        await Share.RequestAsync(shareFileRequest);
    }

    /// <summary>
    /// 複数ファイル共有
    /// </summary>
    /// <param name="title">タイトル</param>
    /// <param name="paths">ファイルパスのリスト</param>
    /// <returns></returns>
    public async Task ShareFilesAsync(string title, params string[] paths)
    {
        // Select is lazy, so the ShareFile objects are built when the request enumerates the
        // sequence; an empty paths array gives an empty file list.
        var fullPaths = paths.Select(path => new ShareFile(Path.Combine(FileSystem.AppDataDirectory, path)));
        var shareMultipleFilesRequest = new ShareMultipleFilesRequest(title, fullPaths)
        {
            PresentationSourceBounds = !CommonUtilities.IsAndroidPlatform && CommonUtilities.IsTablet ? new Rect(x: 0, y: 20, width: 0, height: 0): Rect.Zero
        };

        await Share.RequestAsync(shareMultipleFilesRequest);
    }

    /// <summary>
    /// URL共有
    /// </summary>
    /// <param name="url">URL</param>
    /// <param name="title">タイトル</param>
    /// <returns></returns>
    public async Task ShareUrlAsync(string url, string title)
    {
        // The platform flag is read once and reused by both branches.
        bool isAndroid = CommonUtilities.IsAndroidPlatform;
        if (isAndroid)
        {
            await Share.RequestAsync(new ShareTextRequest
            {
                Uri = url,
                Subject = title,
            });
        }
        else
        {
            // In this branch isAndroid is already false, so the bounds depend only on IsTablet.
            var shareUrlRequest = new ShareTextRequest
            {
                Uri = url,
                Title = title,
                PresentationSourceBounds = !isAndroid && CommonUtilities.IsTablet ? new Rect(x: 0, y: 20, width:0, height:0) : Rect.Zero
            };

            await Share.RequestAsync(shareUrlRequest);
        }
    }
}
