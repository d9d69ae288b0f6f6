/*
 * Event argument types carry a shown keyboard's height and an NFC tag's list of technologies,
 * alongside the editor-specific keyboard notification interface.
 */
namespace AgreeApp.Logics.Service.Interfaces.Common;

public class KeyboardShownEventArgs : EventArgs
{
    public KeyboardShownEventArgs(double height) => Height = height;

    public double Height { get; }
}

public class NfcTagTypeEventArgs : EventArgs
{
    /// <summary>
    /// The array reference is stored as given, so it is shared with the sender.
    /// </summary>
    public NfcTagTypeEventArgs(string[] techList) => TechList = techList;

    public string[] TechList { get; }
}

/// <summary>
/// Keyboard notifications for entries and for editors, registered separately.
/// </summary>
public interface IEntryKeyboardNotifications : IKeyboardNotifications
{
}

public interface IEditorKeyboardNotifications : IKeyboardNotifications
{
}
