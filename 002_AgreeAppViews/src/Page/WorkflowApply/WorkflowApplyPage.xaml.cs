/*
 * Page built entirely from its XAML on top of PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.WorkflowApply;

public partial class WorkflowApplyPage : PageBase
{
    public WorkflowApplyPage()
    {
        InitializeComponent();
    }
}
