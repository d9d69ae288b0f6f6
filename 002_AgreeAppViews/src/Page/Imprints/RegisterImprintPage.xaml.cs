/*
 * Code-behind that builds this page's XAML; tablet subclasses add padding to it.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Imprints;

public partial class RegisterImprintPage : PageBase
{
    public RegisterImprintPage() => InitializeComponent();
}
