/*
 * Code-behind for a page derived from PageBase, with its layout in build-time-compiled XAML.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

using Prism.Events;

using AgreeApp.Logics.Configurations;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Control.ExtendedElements;

namespace AgreeApp.Views.Page.MyNumber
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyNumberConfirmPage : PageBase
    {
        public MyNumberConfirmPage()
        {
            // InitializeComponent builds the XAML tree and sets named elements, so constructor
            // code using them must come after it.
            InitializeComponent();
        }
    }
}
