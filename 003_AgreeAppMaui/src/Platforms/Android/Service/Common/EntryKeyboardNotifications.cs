/*
 * Keyboard detector for entries that reuses the shared Android popup-based implementation.
 */
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeAppMaui.Platforms.Android.Service.Common;

public class EntryKeyboardNotifications : AndroidKeyboardNotifications, IEntryKeyboardNotifications
{ }
