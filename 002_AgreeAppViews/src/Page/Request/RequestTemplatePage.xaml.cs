/*
 * Screen code-behind that only loads its XAML layout on top of PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Request;

public partial class RequestTemplatePage : PageBase
{
    public RequestTemplatePage()
    {
        InitializeComponent();
    }
}
