/*
 * Code-behind deriving from PopupBase that only loads its XAML-defined content.
 */
using AgreeApp.Views.Page.Bases;


namespace AgreeApp.Views.Page.MyNumber
{
    public partial class MyNumberCompletedPage : PopupBase
    {
        public MyNumberCompletedPage() 
        {
            InitializeComponent();
        }
    }
}
