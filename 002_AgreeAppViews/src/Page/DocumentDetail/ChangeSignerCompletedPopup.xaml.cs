/*
 * Popup code-behind that only builds its XAML; PopupBase links the view model.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class ChangeSignerCompletedPopup : PopupBase
{
    public ChangeSignerCompletedPopup()
    {
        InitializeComponent();
    }
}
