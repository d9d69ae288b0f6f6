using System;

namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface INfcScannerService
    {
        bool IsAvailable { get; }
        bool IsEnabled { get; }

        /// <summary>
        /// Listening is started and stopped explicitly, so pair each StartListening with a
        /// StopListening.
        /// </summary>
        void StartListening();
        void StopListening();

        /// <summary>
        /// Invalidates the current NFC session when the session is cancelled when IsCancellediOS is false.
        /// Should be called when no further tags are expected
        /// </summary>
        /// <param name="error">A fitting error message can be supplied which is displayed to the user</param>
        void InvalidateSessionOnIos(string error = null);

        event MessageReceivedEventHandler OnMessageReceived;

        /// <summary>
        /// This delegate is nested in the interface, and subscribers receive the tag as object
        /// along with NfcTagTypeEventArgs.
        /// </summary>
        public delegate void MessageReceivedEventHandler(object tag, NfcTagTypeEventArgs nfcTagTypeEventArgs);

        /// <summary>
        /// This is a plain EventHandler, separate from OnMessageReceived.
        /// </summary>
        public event EventHandler OniOSReadingSessionCancelled;
    }
}
