/*
 * Plays the bundled OK or NG sound asset for NFC scan results, each through a new MediaPlayer.
 */
using Android.Content.Res;
using Android.Media;
using Android.OS;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeAppMaui.Platforms.Android.Service.Common
{
    public class PlaySoundService : IPlaySoundService
    {

        string _fileOK = "OK.mp3";
        string _fileNG = "NG.mp3";
        public PlaySoundService()
        {

        }

        public void PlayNfcScanNG()
        {
            PlayAudioFile(_fileNG);
        }

        public void PlayNfcScanOK()
        {
            PlayAudioFile(_fileOK);
        }

        private void PlayAudioFile(string fileName)
        {

            var player = new MediaPlayer();
            AssetFileDescriptor fd = global::Android.App.Application.Context.Assets.OpenFd(fileName);
            // The player starts in its Prepared handler and releases itself in its Completion
            // handler, so nothing keeps a reference to it.
            player.Prepared += (s, e) =>
            {
                player.Start();
            };
            player.Completion += (s, e) =>
            {
                player.Release();
            };
            // The start offset and length select this asset's bytes within the file descriptor
            // that the asset manager returns.
            player.SetDataSource(fd.FileDescriptor, fd.StartOffset, fd.Length);
            player.Prepare();
        }
    }
}
