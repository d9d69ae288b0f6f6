/*
 * Popup code-behind that only loads its XAML-defined layout.
 */
using AgreeApp.Views.Page.Bases;


namespace AgreeApp.Views.Page.PreviewDocuments;

public partial class InPersonConfirmSigningPopup : PopupBase
{
    public InPersonConfirmSigningPopup()
    {
        // Builds the controls declared in the paired XAML file.
        InitializeComponent();
    }
}
