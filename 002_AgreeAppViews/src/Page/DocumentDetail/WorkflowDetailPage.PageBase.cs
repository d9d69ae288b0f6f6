#nullable disable
// ReSharper disable ArrangeAttributes
using Page = AgreeApp.Views.Page;
using Prism.Navigation;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class WorkflowDetailPage : Page.Bases.PageBase
{
}
