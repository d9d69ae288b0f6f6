namespace AgreeApp.Views.Page.Menus;

/// <summary>
/// The tablet flyout menu: the menu page's layout, bound to MenuTabletPageViewModel.
/// </summary>
public class MenuTabletPage : MenuPage
{
}
