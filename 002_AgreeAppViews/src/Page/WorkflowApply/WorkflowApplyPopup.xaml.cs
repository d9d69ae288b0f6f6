/*
 * Popup built entirely from its XAML on top of PopupBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.WorkflowApply;

public partial class WorkflowApplyPopup : PopupBase
{
    public WorkflowApplyPopup()
    {
        InitializeComponent();
    }
}
