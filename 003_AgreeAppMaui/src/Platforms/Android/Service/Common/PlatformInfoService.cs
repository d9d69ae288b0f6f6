/*
 * Supplies Android-specific screen, image and system details to shared code. Inset values read the
 * current activity's decor view. They prefer the root window insets on API 23 and above, fall back
 * to the visible display frame below that, and convert pixels to device-independent units. Image
 * helpers snapshot a native view to PNG, or fix orientation and shrink photos through a temporary
 * cache file. Several members serve only iOS and return fixed values or throw here.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Platform;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeAppMaui.Platforms.Android.Utils;
using Rect = Android.Graphics.Rect;
using Thickness = Microsoft.Maui.Thickness;

namespace AgreeAppMaui.Platforms.Android.Service.Common;
public class PlatformInfoService : IPlatformInfoService
{
    public PlatformInfoService() { }

    public double TopInset
    {
        get
        {
            double top;
            var activity = Platform.CurrentActivity;
            var rootView = activity.Window.DecorView;
            var r = new Rect();
            rootView.GetWindowVisibleDisplayFrame(r);
            // The visible frame's top is the value used on API levels below 23.
            top = r.Top;

            // In Android API 23 and above, the StatusBar returns 0 and with RootWindowInsetTop is correct inset
            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 23)
            {
                var physicalSize = new global::Android.Graphics.Point();
                activity.WindowManager.DefaultDisplay.GetRealSize(physicalSize);
                top = rootView.RootWindowInsets.SystemWindowInsetTop;
            }
            // Converts the pixel inset to device-independent units using the activity's display
            // density.
            return Microsoft.Maui.Platform.ContextExtensions.FromPixels(activity, top);
        }
    }
    public Thickness GetSafeAreaInset()
    {
        // On Android this always returns zero on every side; GetAndroidInsets gives the measured
        // values on this platform.
        return new Thickness(0, 0, 0, 0);
    }

    public Thickness GetAndroidInsets()
    {
        var activity = Platform.CurrentActivity;
        Context context = Platform.AppContext;

        var rootView = activity.Window.DecorView;
        int height = rootView.Height;
        int width = rootView.Width;

        var visibleFrame = new Rect();
        rootView.GetWindowVisibleDisplayFrame(visibleFrame);

        Thickness inset;
        if ((int)global::Android.OS.Build.VERSION.SdkInt >= 23)
        {
            var physicalSize = new global::Android.Graphics.Point();
            activity.WindowManager.DefaultDisplay.GetRealSize(physicalSize);
            var insets = rootView.RootWindowInsets;
            // The smaller of the stable and current bottom insets is used, so a stable inset of 48
            // px with a current inset of 0 gives 0.
            var bottom = Math.Min(insets.StableInsetBottom, insets.SystemWindowInsetBottom);
            inset = new Thickness
            {
                Left = context.FromPixels(insets.SystemWindowInsetLeft),
                Top = context.FromPixels(insets.SystemWindowInsetTop),
                Right = context.FromPixels(insets.SystemWindowInsetRight),
                Bottom = context.FromPixels(bottom)
            };
        }
        else
        {
            var physicalSize = new global::Android.Graphics.Point();
            activity.WindowManager.DefaultDisplay.GetSize(physicalSize);
            var statusBarHeight = 0.0;
            // So the physicalSize doesn't seem to update aspect ratio on screen when device rotates, so for landscape, we'll ignore the calc below
            if (visibleFrame.Bottom < physicalSize.Y)
            {
                statusBarHeight = physicalSize.Y - visibleFrame.Bottom;
            }

            // Right and bottom are the gaps between the decor view's edges and the visible frame.
            inset = new Thickness
            {
                Left = context.FromPixels(visibleFrame.Left),
                Top = context.FromPixels(visibleFrame.Top),
                Right = context.FromPixels(width - visibleFrame.Right),
                Bottom = context.FromPixels((height - visibleFrame.Bottom) - statusBarHeight)
            };
        }

        return inset;
    }

    public Microsoft.Maui.Controls.ImageSource RenderIImage(Microsoft.Maui.Controls.View view)
    {
        var platformView = view.Handler?.PlatformView;
        if (platformView is not global::Android.Views.View androidView)
        {
            return null;
        }

        // The bitmap matches the view's current pixel size, and the view is laid out at its
        // existing bounds before drawing.
        var bitmap = global::Android.Graphics.Bitmap.CreateBitmap(androidView.Width, androidView.Height, global::Android.Graphics.Bitmap.Config.Argb8888);
        androidView.Layout(androidView.Left, androidView.Top, androidView.Right, androidView.Bottom);
        var canvas = new global::Android.Graphics.Canvas(bitmap);
        androidView.Draw(canvas);

        // The factory compresses on each call and copies the bytes into a fresh stream, so each
        // reader gets its own open stream positioned at the start.
        return ImageSource.FromStream(() =>
        {
            // Prevent closed stream error cause image not displayed
            var stream = new MemoryStream();
            bitmap.Compress(global::Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
            stream = new MemoryStream(stream.ToArray());
            return stream;
        });
    }

    public void AndroidSetClipChildren(Microsoft.Maui.Controls.VisualElement view, bool clip)
    {
        // Only views whose renderer is a ViewGroup can clip their children; other views are left
        // unchanged.
        if (view?.GetRenderer() is ViewGroup viewGroup)
        {
            viewGroup.SetClipChildren(clip);
        }
    }

    public string AdjsutOrentionImage(string base64Source)
    {
        return base64Source;
    }

    public string AdjsutOrentionImageWithExtensionFile(string base64Source)
    {
        return base64Source;
    }

    public string GetLanguageOSCurrent()
    {
        // Falls back to an empty string when the default locale gives no language.
        return Java.Util.Locale.Default?.Language
            ?? string.Empty;
    }

    public bool CheckSystemVersioniOS(int major, int minor)
    {
        return false;
    }

    public bool CheckAndroidBuildVersion(int SdkApiLevel)
    {
        // True when the device API level is at least the given level, for example 33 requested on
        // a level 34 device.
        return (int)global::Android.OS.Build.VERSION.SdkInt >= SdkApiLevel;
    }

    public Task<FileResult> PickPhotoAsync()
    {
        throw new NotImplementedException("only support iOS");
    }

    public Task<Stream> OpenReadCustomAsync(FileResult fileResult)
    {
        throw new NotImplementedException("only support iOS");
    }

    /// <summary>
    /// Copies the stream to a cache file so ExifInterface can read it, then rotates and shrinks the
    /// file when needed. The cache file is deleted in finally on every path.
    /// </summary>
    public async Task<Stream> ResizeImagePlatformWithRatio(Stream stream, string fileName, double maxSize = 512000)
    {
        var filePathTemp = Path.Combine(FileSystem.CacheDirectory, fileName);
        try
        {
            using (var localFileStream = File.Create(filePathTemp))
            {
                await stream.CopyToAsync(localFileStream);

                // Rewinding lets the caller's stream be returned unchanged when no resize is
                // needed.
                if (stream.CanSeek)
                {
                    stream.Position = 0;
                }
            }

            // Exif library for Maui not supported yet, so only chekc with Android
            if (!File.Exists(filePathTemp))
            {
                return stream;
            }

            var exif = new global::Android.Media.ExifInterface(filePathTemp);

            // The file length times 1.34 estimates its base64 size, so a 400,000-byte file counts
            // as 536,000 and exceeds the default limit of 512,000.
            var contentSize = (float?)new FileInfo(filePathTemp)?.Length * 1.34f;
            if (contentSize > maxSize
                || MediaPlatformUtils.GetRotation(exif) != 0)
            {
                var success = await MediaPlatformUtils.FixOrientationAndResizeAsync(filePathTemp, exif, maxSize);
                if (success)
                {
                    return File.OpenRead(filePathTemp);
                }
            }

            // A non-seekable stream has been consumed by the copy, so the cache file is reopened
            // instead.
            return stream.CanSeek ? stream : File.OpenRead(filePathTemp);
        }
        catch (Exception)
        {

        }
        finally
        {
            if (File.Exists(filePathTemp))
            {
                File.Delete(filePathTemp);
            }
        }

        // Reached after an exception, returning the caller's stream as given.
        return stream;
    }

    public double GetBottomNavigationBarHeight()
    {
        global::Android.Content.Res.Resources resources = Platform.CurrentActivity.Resources;
        // Reads the system navigation_bar_height dimension in pixels and converts it to dp.
        int navigationBarId = resources.GetIdentifier("navigation_bar_height", "dimen", "android");
        var value = resources.GetDimensionPixelSize(navigationBarId);
        return Utilities.ConvertPxToDp(value);
    }
}
