using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Menus;

public partial class EditProfilePage : PageBase
{
    /// <summary>
    /// Name and department open their input screen when tapped; the rest binds to the view model.
    /// </summary>
    public EditProfilePage() => InitializeComponent();
}
