using AgreeApp.Views.Markup.Behavior;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;
using Microsoft.Maui.Controls;

namespace AgreeApp.Views.Page.Menus;

public partial class ChangePasswordPage : PageBase
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public ChangePasswordPage() => InitializeComponent();
}
