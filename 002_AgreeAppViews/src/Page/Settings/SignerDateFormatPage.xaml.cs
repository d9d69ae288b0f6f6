/*
 * Settings page built on PageBase; its constructor loads the page's XAML layout.
 */
using AgreeApp.Logics;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;
using Microsoft.Maui.Graphics;

namespace AgreeApp.Views.Page.Settings
{
    public partial class SignerDateFormatPage : PageBase
    {
        #region Constructor

        public SignerDateFormatPage()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }

        #endregion
    }
}
