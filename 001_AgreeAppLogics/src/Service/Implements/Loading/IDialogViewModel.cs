/*
 * Dialog view model contract: Close takes dialog parameters and returns a bool.
 */
using Prism.AppModel;
using Prism.Dialogs;

namespace AgreeApp.Logics.Service.Implements.Loading
{
    public interface IDialogViewModel
    {
        bool Close(IDialogParameters parameters);
    }
}
