using AgreeApp.Core.Resources.Strings;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;

namespace AgreeApp.Views.Page.DocumentDetail;
public partial class WorkflowDetailPage : PageBase
{
	public WorkflowDetailPage()
	{
		// Loads the XAML; all content and commands come from bindings.
		InitializeComponent();
	}
}
