/*
 * Popup built entirely from its XAML on top of PopupBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.UserRates;

public partial class ContactPopup : PopupBase
{
    public ContactPopup()
    {
        InitializeComponent();
    }
}
