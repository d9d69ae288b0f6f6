namespace AgreeApp.Views.ViewModel.Bases;

/// <summary>
/// Marks a view model whose navigation bar has the envelope submenu button (VisibleSubmenu,
/// OpenSubmenuCommand).
/// </summary>
public interface ISubmenu
{
}
