/*
 * Downloads a URL under a given file name and returns a string.
 */
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.Downloads;

public interface IDownloaderService
{
    Task<string> DownloadFile(string url, string fileName);
}
