/*
 * Plays the NFC scan OK sound and the NFC scan NG sound.
 */
namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface IPlaySoundService
    {
        void PlayNfcScanOK();

        void PlayNfcScanNG();
    }
}
