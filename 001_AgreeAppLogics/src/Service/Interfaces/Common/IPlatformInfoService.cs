/*
 * Platform queries and helpers: OS version checks, safe-area and Android insets, rendering a view
 * to an image, adjusting the orientation of base64 images, the OS language, navigation bar height,
 * photo picking and reading, and image resizing.
 */
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;

namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface IPlatformInfoService
    {
        /// <summary>
        /// Takes an iOS major and minor version number and returns a bool.
        /// </summary>
        bool CheckSystemVersioniOS(int major, int minor);

        bool CheckAndroidBuildVersion(int SdkApiLevel);

        Thickness GetSafeAreaInset();

        double TopInset { get; }

        Thickness GetAndroidInsets();

        void AndroidSetClipChildren(VisualElement view, bool clip);

        ImageSource RenderIImage(View view);

        string AdjsutOrentionImage(string base64Source);
        
        string AdjsutOrentionImageWithExtensionFile(string base64Source);

        string GetLanguageOSCurrent();

        double GetBottomNavigationBarHeight();

        Task<FileResult> PickPhotoAsync();

        Task<System.IO.Stream> OpenReadCustomAsync(FileResult fileResult);

        /// <summary>
        /// Takes the stream and its file name; maxSize defaults to 512000.
        /// </summary>
        Task<System.IO.Stream> ResizeImagePlatformWithRatio(System.IO.Stream stream,string fileName, double maxSize = 512000);
    }
}
