/*
 * Runs the camera or the photo picker and returns the chosen image as bytes in a MediaFile, or
 * null if cancelled. A static flag stays true while either picker is open. PickAsync sets it and
 * clears it in a finally block, so it resets even on cancel or error.
 */
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Views.Markup.Extension;

/// <summary>
/// カメラ撮影・写真ライブラリからの選択
/// </summary>
public static class MediaPickerHelper
{
    /// <summary>
    /// Shared by every caller; overlapping picks clear it when the first one finishes.
    /// </summary>
    private static bool _mediaServiceRunning;

    /// <summary>カメラまたは写真の選択画面を表示中か</summary>
    public static bool GetMediaServiceRunning() => _mediaServiceRunning;

    public static void SetMediaServiceRunning(bool running) => _mediaServiceRunning = running;

    /// <summary>
    /// カメラで撮影する。キャンセルされたら null。
    /// </summary>
    public static Task<MediaFile> TakePhotoAsync()
        => PickAsync(() => MediaPicker.Default.CapturePhotoAsync(), Ioc.Current.Resolve<IPlatformInfoService>().OpenReadCustomAsync);

    /// <summary>
    /// 写真ライブラリから選択する。キャンセルされたら null。
    /// </summary>
    public static Task<MediaFile> PickPhotoAsync()
    {
        var platformInfoService = Ioc.Current.Resolve<IPlatformInfoService>();
        return PickAsync(platformInfoService.PickPhotoAsync, platformInfoService.OpenReadCustomAsync);
    }

    private static async Task<MediaFile> PickAsync(Func<Task<FileResult>> pick, Func<FileResult, Task<Stream>> open)
    {
        SetMediaServiceRunning(true);
        try
        {
            var file = await pick();
            if (file == null)
                return null;
            // The whole image is copied into memory, so the returned MediaFile does not depend on
            // the platform stream, which is disposed here.
            await using var stream = await open(file);
            using var memory = new MemoryStream();
            await stream.CopyToAsync(memory);
            return new MediaFile(memory.ToArray());
        }
        finally
        {
            SetMediaServiceRunning(false);
        }
    }
}

/// <summary>
/// 撮影・選択した画像
/// </summary>
public class MediaFile
{
    private readonly byte[] _data;

    public MediaFile(byte[] data) => _data = data;

    /// <summary>画像の Base64 文字列</summary>
    public string ImageBase64 => Convert.ToBase64String(_data);

    /// <summary>
    /// 表示用の ImageSource を作る。データが無ければ false。
    /// </summary>
    public bool TryGetImageSource(out ImageSource imageSource)
    {
        // The factory makes a new stream over the same bytes on each call, so the image can be
        // loaded again. Null or empty data gives false.
        imageSource = _data?.Length > 0 ? ImageSource.FromStream(() => new MemoryStream(_data)) : null;
        return imageSource != null;
    }
}
