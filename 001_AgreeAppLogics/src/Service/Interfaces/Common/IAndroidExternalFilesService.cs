/*
 * Android external storage: a permission request whose status may be null, copying files into a
 * directory, and opening a directory.
 */
using System.Threading.Tasks;
using AgreeApp.Logics.Enums;
using Microsoft.Maui.ApplicationModel;

namespace AgreeApp.Logics.Service.Interfaces.Common;

public interface IAndroidExternalFilesService
{
    Task<PermissionStatus?> RequestExternalStoragePermissionAsync();
    
    /// <summary>
    /// The paths come after the directory parameter, so a positional call that passes paths must
    /// give the directory first.
    /// </summary>
    bool CopyFilesToExternalDirectoryAsync(AndroidExternalDirectories androidExternalDirectories = AndroidExternalDirectories.DirectoryDownloads,params string[] fromPaths);

    void OpenExternalDirectory(AndroidExternalDirectories androidExternalDirectories = AndroidExternalDirectories.DirectoryDownloads);
}
