/*
 * Code-behind whose constructor only builds the controls declared in the paired XAML markup.
 */
namespace AgreeApp.Views.Page.Request;

public partial class TemplateStartInPersonSigningPopup
{
    public TemplateStartInPersonSigningPopup()
    {
        InitializeComponent();
    }
}
