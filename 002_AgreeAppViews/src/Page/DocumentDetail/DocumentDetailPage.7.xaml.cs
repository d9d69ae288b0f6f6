using AgreeApp.Views.Page.Bases;
using Microsoft.Maui.Controls;
using Prism.Navigation;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class DocumentDetailPage : PageBase, INavigationAware
{
}
