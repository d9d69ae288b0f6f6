/*
 * Shows a registered dialog view inside an overlay on the current page instead of as a separate
 * window. ShowInternal gets the host page and its AbsoluteLayout overlay from GetOrCreateOverlay,
 * resolves the view and its IDialogAware controller, builds a mask and a centred DialogContainer,
 * and adds both to the overlay's children. A close listener removes them again, calls
 * OnDialogClosed and passes the result to an optional callback, which ShowAsync turns into a Task.
 * _showOnPage is overwritten on each show, and GetCurrentStack reads the overlay of that page
 * before falling back to the top popup or main page. RelativeContentSizeConverter turns the page's
 * width or height into a fractional container size.
 */
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.Loading;
using AgreeApp.Logics.Util;
using Microsoft.Maui.Controls;
using Mopups.Interfaces;
using Mopups.Pages;
using Prism.Common;
using Prism.Dialogs;
using Prism.Dialogs.Xaml;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Implements.Loading
{
    /// <summary>
    /// A result that carries only Parameters, so Result keeps its default value.
    /// </summary>
    class DialogResult : IDialogResult
    {
        public Exception Exception { get; set; }

        public IDialogParameters Parameters { get; set; }

        public ButtonResult Result { get; set; }
    }

    public partial class LoadingService : ILoadingService
    {
        /// <summary>
        /// Resolves the dialog view registry and the dialog container for each show.
        /// </summary>
        private readonly IContainerProvider _containerExtension;
        private readonly IPopupNavigation _popupNavigation;
        private readonly IPlatformInfoService _platformInfoService;

        /// <summary>
        /// Page used by the most recent ShowInternal call. GetOverlayOnShowPage reads it, so
        /// GetCurrentStack reports that page's overlay until another dialog is shown elsewhere.
        /// </summary>
        private Page _showOnPage;
        /// <summary>
        /// Key of the shared mask style in Application.Current.Resources, which GetOverlayStyle
        /// reads and fills.
        /// </summary>
        private const string PopupOverlayStyle = "PrismDialogMaskStyle";

        /// <summary>
        ///     Indicates when the Popup is hosting the dialog
        /// </summary>
        internal static readonly BindableProperty IsPopupHostProperty =
            BindableProperty.CreateAttached("IsPopupHost", typeof(bool), typeof(LoadingService),
                false);

        public LoadingService(IContainerExtension containerExtension, IPopupNavigation popupNavigation,IPlatformInfoService platformInfoService)
        {
            _containerExtension = containerExtension;
            _popupNavigation = popupNavigation;
            _platformInfoService = platformInfoService;
        }

        /// <summary>
        /// Fire-and-forget variant with no callback. The dialog is looked up by the type's simple
        /// name, so the view must be registered under exactly that name.
        /// </summary>
        public void Show<TDialogViewModelBase>(Page owner, IDialogParameters parameters = null) where TDialogViewModelBase : IDialogAware
        {
            ShowInternal(owner, typeof(TDialogViewModelBase).Name, parameters);
        }

        public Task<IDialogResult> ShowAsync<TDialogViewModelBase>(Page owner, IDialogParameters parameters = null) where TDialogViewModelBase : IDialogViewModel
        {
            TaskCompletionSource<IDialogResult> tcs = new TaskCompletionSource<IDialogResult>();

            ShowInternal(owner, typeof(TDialogViewModelBase).Name, parameters, (dialogResult) =>
            {
                // TrySetResult rather than SetResult, so a second close signal does not throw on
                // an already completed task.
                tcs.TrySetResult(dialogResult);
            });
            return tcs.Task;
        }

        private void ShowInternal(Page owner, string name, IDialogParameters parameters, Action<IDialogResult> callback = null)
        {
            var (currentPage, overlay) = GetOrCreateOverlay(owner);
            // Without both a host page and an overlay there is nowhere to place the dialog, so
            // nothing is shown.
            if (currentPage is null || overlay is null)
            {
                return;
            }

            // Stored before the view is built, so later stack queries target this page.
            _showOnPage = currentPage;

            // Get parameters from the URI
            parameters = UriParsingHelper.GetSegmentParameters(name, parameters ?? new DialogParameters());

            // Create View
            var popupView = _containerExtension.Resolve<IDialogViewRegistry>().CreateView(_containerExtension, UriParsingHelper.GetSegmentName(name)) as View;

            // Create the Dialog
            var clientContent = _containerExtension.Resolve<IDialogContainer>();

            // Resolve View Model Binder
            var dialogAware = GetDialogController(popupView);

            // An explicit CloseOnBackgroundTapped parameter wins over the layout attached value.
            // If neither is set, the out variable keeps its default of false, and tapping the mask
            // does nothing.
            if (!parameters.TryGetValue(DialogParameters.KnownParameters.CloseOnBackgroundTapped, out bool closeOnBackgroundTapped))
            {
                if (DialogLayout.GetCloseOnBackgroundTapped(popupView) is bool closeOnBackgroundTappedFromLayout)
                    closeOnBackgroundTapped = closeOnBackgroundTappedFromLayout;
            }

            // On Android, when the host is a Mopups PopupPage, child clipping is turned off and
            // the view's Margin is replaced by the platform insets. Any margin set on the view
            // itself is overwritten.
            if (_showOnPage is PopupPage popup)
            {
                if (CommonUtilities.IsAndroidPlatform)
                {
                    _platformInfoService.AndroidSetClipChildren(_showOnPage, false);
                    var insets = _platformInfoService.GetAndroidInsets();
                    popupView.Margin = insets;
                }
            }

            // Create the background overlay
            var mask = DialogLayout.GetMask(popupView);
            // A mask given through DialogLayout is used as is. Otherwise a BoxView is created with
            // the style chosen by GetOverlayStyle.
            if (mask is null)
            {
                mask = new BoxView()
                {
                    Style = GetOverlayStyle(popupView)
                };
            }

            // Match mask size with the host page
            mask.SetBinding(VisualElement.WidthRequestProperty, new Binding()
            {
                Path = nameof(Page.Width),
                Source = currentPage
            });

            // Both size bindings track the page, so the mask follows rotation or resizing after
            // the dialog opens.
            mask.SetBinding(VisualElement.HeightRequestProperty, new Binding()
            {
                Path = nameof(Page.Height),
                Source = currentPage
            });

            // Add a tap gesture to the background overlay
            if (closeOnBackgroundTapped)
            {
                // The tap requests a close. Removing the popup is left to the close
                // listener registered below.
                TapGestureRecognizer tap = new TapGestureRecognizer
                {
                    Command = new Command(() => dialogAware.RequestClose.Invoke(parameters))
                };
                // The command passes the dialog's own parameters to RequestClose, so the close
                // result carries the parameters the dialog was opened with.
                mask.GestureRecognizers.Add(tap);
            }

            // The negative margins stretch the container from the overlay's bounds to the whole
            // page. Example: page 400×800 with the overlay at (0,50) and 400×700 gives Margin
            // (0,-50,0,-50), covering 0 to 800 vertically. These values are taken once at show
            // time and are not rebound.
            var popupContainer = new DialogContainer
            {
                IsPopupContent = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = popupView,
                Margin = new Thickness(
                    -overlay.X,
                    -overlay.Y,
                    -(currentPage.Width - overlay.X - overlay.Width),
                    -(currentPage.Height - overlay.Y - overlay.Height)),
            };

            // A relative width binds the container width to the page width through the converter.
            // Example: a relative value of 80 becomes 0.8, and on a 400-wide page the WidthRequest
            // is 320.
            var popupViewRelativeWidthRequest = DialogLayout.GetRelativeWidthRequest(popupView);
            if (popupViewRelativeWidthRequest != null)
            {
                popupContainer.SetBinding(VisualElement.WidthRequestProperty, new Binding(
                    nameof(Page.Width),
                    BindingMode.OneWay,
                    converter: new RelativeContentSizeConverter() { RelativeSize = popupViewRelativeWidthRequest.Value },
                    source: currentPage));
            }

            // Same as the width case, applied to the page height.
            var popupViewRelativeHeightRequest = DialogLayout.GetRelativeHeightRequest(popupView);
            if (popupViewRelativeHeightRequest != null)
            {
                popupContainer.SetBinding(VisualElement.HeightRequestProperty, new Binding(
                    nameof(Page.Height),
                    BindingMode.OneWay,
                    converter: new RelativeContentSizeConverter() { RelativeSize = popupViewRelativeHeightRequest.Value },
                    source: currentPage));
            }

            // Masking is on unless UseMask is explicitly false on the content view.
            if (DialogLayout.GetUseMask(popupContainer.Content) ?? true)
            {
                overlay.Children.Add(mask);
            }

            // Removing the mask is harmless when it was never added, because Remove then just
            // returns false. The callback runs only after both views are gone and OnDialogClosed
            // has been called.
            DialogUtilities.InitializeListener(dialogAware, (dialogResult) =>
            {
                overlay.Children.Remove(popupContainer);
                overlay.Children.Remove(mask);
                dialogAware.OnDialogClosed();
                callback?.Invoke(dialogResult);
                return Task.CompletedTask;
            });

            // Added after the mask, so it comes later in the children list and sits above the
            // mask.
            overlay.Children.Add(popupContainer);
        }

        /// <summary>
        /// ダイアログを閉じる
        /// </summary>
        /// <param name="stack"></param>
        /// <param name="dialog"></param>
        /// <returns></returns>
        public CloseDialogResult Close(IList<IView> stack, DialogContainer dialog)
        {
            // Indicates there is no dialog to close
            if (stack == null || dialog == null)
            {
                // NoDialog means there was no stack or no dialog to work on.
                return CloseDialogResult.NoDialog;
            }

            // A view model that can close itself is asked to do so. The stack is not touched here,
            // and Succeeded is returned without checking whether anything was removed.
            if (dialog.Content?.BindingContext is IDialogViewModel vm)
            {
                vm.Close(new DialogParameters());
                return CloseDialogResult.Succeeded;
            }

            // Close/Remove Content from stack
            var removeResult = stack.Remove(dialog);

            // Failed means the dialog was not in the given stack.
            if (!removeResult)
                return CloseDialogResult.Failed;

            return CloseDialogResult.Succeeded;
        }

        /// <summary>
        /// Looks at the view itself first, then at its BindingContext. It throws DialogException
        /// when there is no binding context or when the context is not IDialogAware.
        /// </summary>
        private IDialogAware GetDialogController(View view)
        {
            // Get the ViewModel bound to the View
            if (view is IDialogAware vm)
            {
                return vm;
            }

            if (view.BindingContext == null)
            {
                throw new DialogException("No ViewModel could be found");
            }

            if (view.BindingContext is IDialogAware dialogAwareBindingContext)
            {
                return dialogAwareBindingContext;
            }

            throw new DialogException("The ViewModel does not implement IDialogAware");
        }

        /// <summary>
        /// Checks the stored page in a fixed order: a tabbed page's PopupView, then templated
        /// content flagged IsPopupHost, then a ContentPage whose AbsoluteLayout content is flagged,
        /// then a flagged template container. It returns null when nothing matches or no page has
        /// been shown yet.
        /// </summary>
        private AbsoluteLayout GetOverlayOnShowPage()
        {
            if(_showOnPage == null)
                return null;

            var currentPage = _showOnPage;

            if (currentPage is ITabbedPage tabbedPage)
            {
                return tabbedPage.PopupView;
            }

            if (currentPage is ITemplatedPage templatedPage &&
                templatedPage.TemplateContainer == null &&
                templatedPage.Content?.GetValue(IsPopupHostProperty) is bool isPopupHost &&
                isPopupHost)
            {
                // The result is null if the flagged content is not an AbsoluteLayout.
                return templatedPage.Content as AbsoluteLayout;
            }

            // A plain ContentPage holds the overlay GetOrCreateOverlay put in as its content.
            if (currentPage is ContentPage { Content: AbsoluteLayout host } && host.GetValue(IsPopupHostProperty) is true)
            {
                return host;
            }

            if (currentPage is ITemplatedPage templatedPage2 &&
                templatedPage2.TemplateContainer != null &&
                templatedPage2.TemplateContainer.GetValue(IsPopupHostProperty) is bool isPopupHost2 &&
                isPopupHost2)
            {
                return templatedPage2.TemplateContainer;
            }

            return null;
        }

        /// <summary>
        /// Returns a new list of the overlay's child views, so changing the list does not change
        /// the overlay. It returns null when no host layout is found.
        /// </summary>
        public IList<View> GetCurrentStack()
        {
            var onShowPageOverlay = GetOverlayOnShowPage();
            if (onShowPageOverlay is not null) 
            {
                return onShowPageOverlay.Children.OfType<View>().ToList();
            }

            Page currentPage;
            // Without a stored overlay, the topmost Mopups popup is searched first, then the
            // current page of the main page.
            if (_popupNavigation.PopupStack.Count > 0)
            {
                currentPage = _popupNavigation.PopupStack.LastOrDefault();
            }
            else
            {
                currentPage = MvvmHelpers.GetCurrentPage(Application.Current.MainPage);
            }

            ITabbedPage navTabbedPage = null;
            // A tabbed host is only detected when the page sits directly in a NavigationPage whose
            // parent is an ITabbedPage.
            if (currentPage.Parent is NavigationPage nav && nav.Parent is ITabbedPage)
            {
                navTabbedPage = nav.Parent as ITabbedPage;
            }

            if (navTabbedPage is not null)
                return navTabbedPage.PopupView?.Children.OfType<View>().ToList();

            if (currentPage is ITemplatedPage templatedPage &&
                templatedPage.TemplateContainer == null &&
                templatedPage.Content?.GetValue(IsPopupHostProperty) is bool isPopupHost &&
                isPopupHost)
            {
                return (templatedPage.Content as AbsoluteLayout)?.Children.OfType<View>().ToList();
            }

            if (currentPage is ITemplatedPage templatedPage2 &&
                templatedPage2.TemplateContainer != null &&
                templatedPage2.TemplateContainer.GetValue(IsPopupHostProperty) is bool isPopupHost2 &&
                isPopupHost2)
            {
                return (templatedPage2.TemplateContainer as AbsoluteLayout)?.Children.OfType<View>().ToList();
            }

            return null;
        }

        /// <summary>
        /// Style lookup order: the view's own MaskStyle, then a BoxView style already stored under
        /// PopupOverlayStyle. Otherwise a new 75%-opaque black BoxView style is created.
        /// </summary>
        private static Style GetOverlayStyle(View popupView)
        {
            Style overlayStyle = Prism.Dialogs.Xaml.DialogLayout.GetMaskStyle(popupView);
            if (overlayStyle is not null)
                return overlayStyle;

            // Check if the PopUpOverlayStyle has already been created
            if (Application.Current.Resources.ContainsKey(PopupOverlayStyle))
            {
                overlayStyle = (Style)Application.Current.Resources[PopupOverlayStyle];
                // A resource under the same key that targets another type is ignored and later
                // overwritten.
                if (overlayStyle.TargetType == typeof(BoxView))
                {
                    return overlayStyle;
                }
            }

            // Create the style and add it to the Resources
            overlayStyle = new Style(typeof(BoxView));
            overlayStyle.Setters.Add(new Setter { Property = BoxView.OpacityProperty, Value = 0.75 });
            overlayStyle.Setters.Add(new Setter { Property = BoxView.BackgroundColorProperty, Value = Colors.Black });
            
            // Stored so that later dialogs reuse the same style instance.
            Application.Current.Resources[PopupOverlayStyle] = overlayStyle;

            return overlayStyle;
        }
    }


    /// <summary>
    /// Multiplies a bound page dimension by RelativeSize to give a proportional size request.
    /// </summary>
    public class RelativeContentSizeConverter : IValueConverter
    {
        double relativeSize;

        public double RelativeSize
        {
            get
            {
                return relativeSize;
            }

            set
            {
                // 0 means full size (1.0). Values above 1 are read as percentages, so 80 becomes
                // 0.8. Values from just above 0 up to 1 are used as fractions, so 0.5 stays 0.5.
                if (value == 0)
                {
                    relativeSize = 1.0;
                }
                else if (value > 1)
                {
                    relativeSize = value / 100;
                }
                else
                {
                    relativeSize = value;
                }
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is parsed from its string form. Example: a width of 400 with RelativeSize
            // 0.8 gives 320.
            double d = double.Parse(value.ToString());

            return RelativeSize * d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bindings that use this converter are OneWay, so converting back is never
            // requested.
            throw new NotImplementedException();
        }
    }
}
