/*
 * Popup page with no logic beyond its XAML markup.
 */
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;
namespace AgreeApp.Views.Page.Authentication;

public partial class CancelSignaturePage : PopupBase
{
    public CancelSignaturePage()
    {
        // Builds the controls declared in that markup.
        InitializeComponent();
    }
}
