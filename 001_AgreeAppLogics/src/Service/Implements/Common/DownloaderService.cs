/*
 * Downloads a URL into the local application data folder, then rewrites that file in place with
 * its contents encrypted by the injected encryption service. The caller gets a task from a
 * TaskCompletionSource that only the WebClient completion handler resolves. The encryption service
 * needs its key and IV set before the download finishes. Without them it throws
 * ArgumentNullException, which lands in the general catch and faults the returned task.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.Downloads;

namespace AgreeApp.Logics.Service.Implements.Common
{
    public class DownloaderService : IDownloaderService
    { 
        private IEncryptionService _encryptionService;
        public DownloaderService(IEncryptionService encryptionService)
        {
            _encryptionService = encryptionService;
        }
        /// <summary>
        /// The returned task completes only from the DownloadFileCompleted handler. It yields the
        /// file path, or null if the download fails, no file exists or an IOException occurs.
        /// </summary>
        public Task<string> DownloadFile(string url, string fileName)
        {
            var taskCompleted = new TaskCompletionSource<string>();
            // With no file name given, the last segment of the URL is used, so a URL ending in
            // /docs/a.pdf saves as a.pdf.
            fileName = string.IsNullOrEmpty(fileName) ? Path.GetFileName(url) : fileName;
            var pathToNewFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), fileName);
            var webClient = new WebClient();
            // The handler is attached before the download starts, so the completion event cannot
            // be missed.
            webClient.DownloadFileCompleted += new AsyncCompletedEventHandler((sender, e) => {
                try
                { 
                    string b64 = null;
                    if (e.Error != null || e.Cancelled)
                    {
                        taskCompleted.SetResult(null);
                        return;
                    }
                    if (File.Exists(pathToNewFile))
                    {
                        // The bytes must be read before File.Create, because File.Create truncates
                        // this same path and a later read would see an empty file.
                        var bytes = File.ReadAllBytes(pathToNewFile);
                        var file = File.Create(pathToNewFile);
                        // An empty download is left as an empty file, and its path is still
                        // returned.
                        if (bytes!=null && bytes.Length > 0)
                        {
                            _encryptionService.EncryptBytesToStream(bytes, file);
                        }
                        file.Close();
                        b64 = pathToNewFile;
                    } 
                    taskCompleted.SetResult(b64);
                }
                catch(IOException)
                {
                    taskCompleted.SetResult(null);
                }
                catch(Exception ex)
                {
                    taskCompleted.SetException(ex);
                }
                finally
                {
                    // The finally block also runs after the early return in the failure branch, so
                    // the client is disposed in each branch.
                    webClient?.Dispose();
                }
            });
            webClient.DownloadFileAsync(new Uri(url), pathToNewFile);
            return taskCompleted.Task;
        }
    }
}
