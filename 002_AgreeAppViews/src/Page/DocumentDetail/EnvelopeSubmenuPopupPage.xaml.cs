/*
 * Popup whose code-behind only builds its XAML layout; PopupBase does the rest.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class EnvelopeSubmenuPopupPage : PopupBase
{
    public EnvelopeSubmenuPopupPage()
    {
        InitializeComponent();
    }
}
