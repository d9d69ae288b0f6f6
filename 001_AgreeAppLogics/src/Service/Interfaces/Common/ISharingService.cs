/*
 * Shares one file path, several file paths, or a URL, each with a title.
 */
using Microsoft.Maui;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.Common;

public interface ISharingService
{
    Task ShareFileAsync(string path, string title);

    Task ShareFilesAsync(string title, params string[] shareFileModels);

    Task ShareUrlAsync(string url, string title);
}
