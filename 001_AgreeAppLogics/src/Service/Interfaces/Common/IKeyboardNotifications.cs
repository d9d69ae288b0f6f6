/*
 * Raises keyboard showing and hiding events, controlled by StartListening and StopListening, and
 * exposes an iOS base height and a UseController switch.
 */
using System;

namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface IKeyboardNotifications
    {
        event EventHandler<KeyboardShownEventArgs> KeyboardShowing;

        event EventHandler KeyboardHiding;

        void StartListening();
        void StopListening();

        double BaseKeyboardHeightiOS { get; }
        bool UseController { get; set; }
    }
}
