/*
 * Popup code-behind that only builds its XAML layout; PopupBase supplies the view-model hookup.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.DocumentManagement;

public partial class VersionDisplayModePopupPage : PopupBase
{
    public VersionDisplayModePopupPage()
    {
        InitializeComponent();
    }
}
