/*
 * Page code-behind whose only work is loading its XAML layout.
 */
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Styles;

namespace AgreeApp.Views.Page.MyNumber;

public partial class MyNumberIntroPage : Bases.PageBase
{
    public MyNumberIntroPage()
    {
        InitializeComponent();
    }
}
