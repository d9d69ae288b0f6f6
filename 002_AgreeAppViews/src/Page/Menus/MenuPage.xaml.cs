/*
 * Screen code-behind that only loads its XAML; MenuTabletPage reuses this layout.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Menus;

public partial class MenuPage : PageBase
{
    public MenuPage()
    {
        InitializeComponent();
    }
}
