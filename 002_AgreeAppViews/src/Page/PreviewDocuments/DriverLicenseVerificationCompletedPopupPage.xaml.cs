/*
 * Popup page built on PopupBase whose constructor only loads its XAML-defined layout.
 */
using AgreeApp.Views.Markup.Converter;
using AgreeApp.Views;
using AgreeApp.Views.Styles;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.PreviewDocuments;

public partial class DriverLicenseVerificationCompletedPopupPage : PopupBase
{
    public DriverLicenseVerificationCompletedPopupPage()
    {
        // Loads the paired XAML layout; its named controls exist only after this call.
        InitializeComponent();
    }
}
