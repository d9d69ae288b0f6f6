using AgreeApp.Logics.Service.Interfaces.Loading;
using Microsoft.Maui.Controls;
using Prism.Common;
using Prism.Dialogs;
using System.Collections.Generic;
using System.Linq;

namespace AgreeApp.Logics.Service.Implements.Loading
{
    public partial class LoadingService
    {
        /// <summary>
        /// The page to show on is the owner, else the top popup, else the current page. Its
        /// overlay is the tabbed page's PopupView or a layout marked IsPopupHost; a ContentPage
        /// without one gets its content wrapped in a new full-size AbsoluteLayout.
        /// </summary>
        private (Page currentPage, AbsoluteLayout overlay) GetOrCreateOverlay(Page owner)
        {
            var found = FindOrCreateOverlay(owner);
            if (found.overlay != null)
            {
                _shownOn.Remove(found.currentPage);
                _shownOn.Add(found.currentPage);
            }
            return found;
        }

        private (Page currentPage, AbsoluteLayout overlay) FindOrCreateOverlay(Page owner)
        {
            var currentPage = owner ?? _popupNavigation.PopupStack.LastOrDefault() ?? MvvmHelpers.GetCurrentPage(Application.Current?.MainPage);
            if (currentPage is ITabbedPage tabbedPage)
                return (currentPage, tabbedPage.PopupView);

            if (currentPage is ITemplatedPage { TemplateContainer: not null } templatedPage &&
                templatedPage.TemplateContainer.GetValue(IsPopupHostProperty) is true)
                return (currentPage, templatedPage.TemplateContainer);

            if (currentPage is not ContentPage contentPage)
                return (currentPage, null);

            if (contentPage.Content is AbsoluteLayout host && host.GetValue(IsPopupHostProperty) is true)
                return (currentPage, host);

            var overlay = new AbsoluteLayout();
            overlay.SetValue(IsPopupHostProperty, true);
            var content = contentPage.Content;
            contentPage.Content = overlay;
            if (content != null)
            {
                AbsoluteLayout.SetLayoutBounds(content, new Rect(0, 0, 1, 1));
                AbsoluteLayout.SetLayoutFlags(content, Microsoft.Maui.Layouts.AbsoluteLayoutFlags.All);
                overlay.Children.Add(content);
            }
            return (currentPage, overlay);
        }

        /// <summary>
        /// Closes the newest dialog whose view or view model is a TDialogAware on the page last
        /// shown on, and removes the mask added beneath it.
        /// </summary>
        public CloseDialogResult Close<TDialogAware>() where TDialogAware : IDialogAware
        {
            IList<IView> stack = GetOverlayOnShowPage()?.Children;
            var dialog = stack?.OfType<DialogContainer>().LastOrDefault(d => d.Content is TDialogAware || d.Content?.BindingContext is TDialogAware);
            var index = dialog == null ? -1 : stack.IndexOf(dialog);
            var mask = index > 0 && stack[index - 1] is BoxView ? stack[index - 1] : null;
            var result = Close(stack, dialog);
            if (result == CloseDialogResult.Succeeded && mask != null)
                stack.Remove(mask);
            // Pages load at once (the home tabs): when this page has no dialog left, the next
            // Close goes to the latest other page that still shows one.
            _shownOn.Remove(_showOnPage);
            if (GetOverlayOnShowPage()?.Children.OfType<DialogContainer>().Any() == true)
                _shownOn.Add(_showOnPage);
            else if (_shownOn.Count > 0)
                _showOnPage = _shownOn[^1];
            return result;
        }

        /// <summary>
        /// Pages a dialog was shown on, latest last.
        /// </summary>
        private readonly List<Page> _shownOn = new();
    }
}
