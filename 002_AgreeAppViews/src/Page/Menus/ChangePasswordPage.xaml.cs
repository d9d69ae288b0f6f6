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

    /// <summary>
    /// Passwords take no spaces: a space typed or pasted into any of the three entries is dropped.
    /// </summary>
    private void PasswordTextChanged(object sender, TextChangedEventArgs e)
    {
        if (sender is Entry entry && e.NewTextValue?.Any(char.IsWhiteSpace) == true)
        {
            entry.Text = string.Concat(e.NewTextValue.Where(c => !char.IsWhiteSpace(c)));
        }
    }
}
