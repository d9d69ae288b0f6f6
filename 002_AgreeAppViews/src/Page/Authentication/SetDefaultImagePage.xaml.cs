/*
 * Code-behind page deriving from PopupBase, adding no behaviour of its own.
 */
namespace AgreeApp.Views.Page.Authentication;

public partial class SetDefaultImagePage
    : Bases.PopupBase
{
    /// <summary>
    /// Loads the page's XAML markup.
    /// </summary>
    public SetDefaultImagePage() => InitializeComponent();
}
