/*
 * Provides Android external-storage helpers: it checks or requests write permission, opens a
 * public folder in a file browser, and copies app files into a public folder. The copy method maps
 * the requested directory enum to an Android public-directory name, then handles each source path
 * separately, so one failure does not stop the rest. From API 29 onward the copy goes through
 * MediaStore; on older versions it copies the file directly to a name that does not clash.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Util;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.Common;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Environment = Android.OS.Environment;

namespace AgreeAppMaui.Platforms.Android.Service.Common
{
    public class AndroidExternalFilesService : IAndroidExternalFilesService
    {
        private const string TAG = nameof(AndroidExternalFilesService);

        private Activity _currentActivity => Platform.CurrentActivity;
        private Context _currentContext => Platform.AppContext;

        /// <summary>
        /// Returns null when external storage is not mounted. From API 33 it reports Granted
        /// without prompting. Otherwise it requests StorageWrite and, if that is granted, reads the
        /// status again so the returned value is the current one.
        /// </summary>
        public async Task<PermissionStatus?> RequestExternalStoragePermissionAsync()
        {
            if (!Environment.MediaMounted.Equals(Environment.ExternalStorageState))
            {
                return null;
            }
            else if ((int)Build.VERSION.SdkInt >= 33)
            {
                return PermissionStatus.Granted;
            }
            var storageWrite = await Permissions.RequestAsync<Permissions.StorageWrite>();
            if (storageWrite == PermissionStatus.Granted)
            {
                storageWrite = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
            }

            return storageWrite;
        }
        public void OpenExternalDirectory(AndroidExternalDirectories androidExternalDirectories =
            AndroidExternalDirectories.Downloads)
        {
            var pathExternalStorage =
                global::Android.OS.Environment.GetExternalStoragePublicDirectory(Utils.Utilities
                    .ConvertAndroidExternalDirectoriesToNativeEnvironmentPath(
                        androidExternalDirectories)).AbsolutePath;
            // The trailing separator marks the path as a directory, e.g. ".../Download/".
            var uri = global::Android.Net.Uri.Parse($"{pathExternalStorage}{Path.DirectorySeparatorChar}");
            var intent = new Intent(Intent.ActionView);
            intent.SetFlags(ActivityFlags.NewTask);
            intent.SetFlags(ActivityFlags.GrantReadUriPermission);
            intent.SetDataAndType(uri, "vnd.android.document/directory");
            // Wraps the view intent in a chooser titled "Open folder"; with a request code of -1,
            // no result comes back to the activity.
            _currentActivity.StartActivityForResult(Intent.CreateChooser(intent, "Open folder"), -1);
        }
        /// <summary>
        /// Returns true only when every source path was copied; with no paths, the All check over
        /// an empty array yields true.
        /// </summary>
        public bool CopyFilesToExternalDirectoryAsync(AndroidExternalDirectories androidExternalDirectories =
                AndroidExternalDirectories.Downloads,
            params string[] fromPaths)
        {
            var isCopied = new bool[fromPaths.Length];
            var androidExternalType = Utils.Utilities.ConvertAndroidExternalDirectoriesToNativeEnvironmentPath(androidExternalDirectories);
            // Falls back to Downloads when the enum maps to no directory name.
            if (string.IsNullOrEmpty(androidExternalType))
            {
                androidExternalType = global::Android.OS.Environment.DirectoryDownloads;
            }
            var destinationExternalPath = global::Android.OS.Environment.GetExternalStoragePublicDirectory(androidExternalType).AbsolutePath;
            foreach (var fromPath in fromPaths)
            {
                var fileName = Path.GetFileName(fromPath);
                var extension = Path.GetExtension(fromPath);
                var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fromPath);
                string destinationPath = Path.Combine(destinationExternalPath, fileNameWithoutExtension + extension);
                var count = 0;
                // Appends a counter until the name is free: if "report.pdf" exists, the loop tries
                // "report (1).pdf", then "report (2).pdf", and so on. The direct copy on older
                // versions uses this name.
                while (File.Exists(destinationPath))
                {
                    count++;
                    var copyNumber = @" (" + count + @")";
                    destinationPath = destinationExternalPath + Path.DirectorySeparatorChar + fileNameWithoutExtension + copyNumber + extension;
                }

                try
                {
                    // From API 29, the file becomes a new entry in the external files collection,
                    // placed by RelativePath in the chosen public directory, named with the source
                    // file name and typed as application/pdf.
                    if ((int)Build.VERSION.SdkInt >= 29)
                    {
                        var resolver = _currentContext.ContentResolver;
                        var contentValues = new ContentValues();
                        contentValues.Put(MediaStore.IMediaColumns.DisplayName, fileName);
                        contentValues.Put(MediaStore.IMediaColumns.MimeType, "application/pdf");
                        contentValues.Put(MediaStore.IMediaColumns.RelativePath, androidExternalType);
                        var collectionUri = MediaStore.Files.GetContentUri("external");
                        var fileDestUri = resolver.Insert(collectionUri, contentValues);
                        var output = resolver.OpenOutputStream(fileDestUri)!;
                        // ReadStream passes chunks of the source file to the callback, which
                        // writes each chunk to the MediaStore output stream.
                        Utils.Utilities.ReadStream(new FileStream(fromPath, FileMode.Open, FileAccess.Read),
                            (buffer, length) => output.Write(buffer, 0, length), null);
                        output.Flush();
                        output.Close();
                    }
                    else
                    {
                        File.Copy(fromPath, destinationPath);
                    }
                    isCopied[Array.IndexOf(fromPaths, fromPath)] = true;
                }
                catch (Exception ex)
                {
                    // Any exception marks this path as not copied and is logged at debug level;
                    // the loop then continues with the next path.
                    isCopied[Array.IndexOf(fromPaths, fromPath)] = false;
                    Log.Debug(TAG, ex.Message);
                }
            }

            return isCopied.All(arg => arg);
        }
    }
}
