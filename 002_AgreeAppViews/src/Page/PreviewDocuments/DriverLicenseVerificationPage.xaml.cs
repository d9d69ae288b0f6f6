/*
 * Screen code-behind that only builds its XAML layout; PageBase supplies the shared behavior.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.PreviewDocuments;

public partial class DriverLicenseVerificationPage : PageBase
{
    public DriverLicenseVerificationPage()
    {
        InitializeComponent();
    }
}
