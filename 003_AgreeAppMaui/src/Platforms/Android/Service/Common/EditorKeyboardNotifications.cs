/*
 * Keyboard detector for editors that reuses the shared Android popup-based implementation.
 */
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeAppMaui.Platforms.Android.Service.Common;

public class EditorKeyboardNotifications : AndroidKeyboardNotifications, IEditorKeyboardNotifications
{ }
