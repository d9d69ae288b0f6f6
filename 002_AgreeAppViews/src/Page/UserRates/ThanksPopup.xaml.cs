/*
 * Popup view, derived from PopupBase, whose constructor only loads its XAML-defined layout.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.UserRates;

public partial class ThanksPopup : PopupBase
{
    public ThanksPopup()
    {
        InitializeComponent();
    }
}
