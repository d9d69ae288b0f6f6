/*
 * Popup code-behind that only builds its XAML layout; PopupBase does the rest.
 */
namespace AgreeApp.Views.Page.Authentication;

public partial class MaintenancePopupPage
    : Bases.PopupBase
{
    public MaintenancePopupPage() => InitializeComponent();
}
