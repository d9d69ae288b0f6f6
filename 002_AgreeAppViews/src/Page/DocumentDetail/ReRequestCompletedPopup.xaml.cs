/*
 * Code-behind for a PopupBase subclass with no state or logic of its own; its layout comes from
 * the paired XAML, compiled at build time.
 */
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics.Text;
using Mopups.Services;
using System.Linq.Expressions;

namespace AgreeApp.Views.Page.DocumentDetail;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ReRequestCompletedPopup : PopupBase
{
    public ReRequestCompletedPopup()
    {
        // Builds the controls declared in the XAML, so they don't exist before this call.
        InitializeComponent();
    }
}
