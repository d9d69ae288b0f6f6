/*
 * Shows and closes loading dialogs on an owner page and reports each close as NoDialog, Failed or
 * Succeeded. GetCurrentStack returns a list of views, and a Close overload takes a view stack with
 * a DialogContainer.
 */
using AgreeApp.Logics.Service.Implements.Loading;
using Microsoft.Maui.Controls;
using Prism.Dialogs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.Loading
{
    public enum CloseDialogResult
    {
        NoDialog,
        Failed,
        Succeeded
    }
    public interface IClosable
    {
        bool Close(IDialogParameters parameters);
    }

    public interface ILoadingService
    {
        /// <summary>
        /// ShowAsync requires an IDialogViewModel type and returns a dialog result; Show requires
        /// IDialogAware and returns nothing.
        /// </summary>
        Task<IDialogResult> ShowAsync<TDialogViewModelBase>(Page owner, IDialogParameters parameters = null)
            where TDialogViewModelBase : IDialogViewModel;

        void Show<TDialogViewModelBase>(Page owner, IDialogParameters parameters = null)
            where TDialogViewModelBase : IDialogAware;

        CloseDialogResult Close<TDialogAware>()
            where TDialogAware : IDialogAware;

        IList<View> GetCurrentStack();

        CloseDialogResult Close(IList<Microsoft.Maui.IView> stack, DialogContainer dialog);
    }
}
