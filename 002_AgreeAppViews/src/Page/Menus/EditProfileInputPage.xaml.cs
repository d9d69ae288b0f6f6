using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Menus;

public partial class EditProfileInputPage : PageBase
{
    /// <summary>
    /// One entry for the name or the department; Done hands the text back to the profile edit.
    /// </summary>
    public EditProfileInputPage() => InitializeComponent();
}
