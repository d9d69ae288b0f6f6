/*
 * Sets up the document detail page each time navigation lands on it, choosing a path by which key
 * the incoming parameters carry. Each path fills the page's view model with the document or
 * envelope name and status, reloads detail and status through the view model, and then builds or
 * updates the sub-layouts and subscribes events. When any load fails, it goes back with a failure
 * flag so the previous page can react. The shared _beginDestroying flag is checked after the
 * awaits so that layout and event setup stop once page teardown has begun.
 */
using System.Linq;
using AgreeApp.Views.Model;
using AgreeApp.Views.ViewModel.DocumentDetail;
using AgreeApp.Views.Page.Bases;
using Prism.Common;
using Prism.Navigation;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Util;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class DocumentDetailPage : PageBase, INavigationAware, INavigatedAware
{
    /// <summary>
    /// The keys are tested in a fixed order and only the first matching branch runs, so a parameter
    /// set carrying two keys is handled by the earlier one; ChangeSignerComplete wins over all
    /// others and returns at once.
    /// </summary>
    public async void OnNavigatedTo(INavigationParameters parameters)
    {
        // Every branch reads and writes page state through this view model.
        var vm = BindingContext as DocumentDetailPageViewModel;

        // After a signer change, the status is flagged as changed and the app returns to the root
        // page; nothing else on this page is set up.
        if (parameters.ContainsKey("ChangeSignerComplete"))
        {
            vm!.DocumentOrEnvelopeStatusHasBeenChanged = true;
            await vm.BackToRootAsync();
            return;
        }

        // First entry from the list: the passed model becomes DocumentInfo, and the displayed name
        // is DocumentName for documents or EnvelopeName for envelopes; only envelopes also run
        // HandleEnvelopeStatusAsync.
        if (parameters.ContainsKey("DocumentDetail"))
        {
            FirebaseUtil.LogScreenViewIfNeed(parameters, _analyticsService,
                        "document_detail_screen");

            vm!.DocumentInfo = parameters["DocumentDetail"] as DocumentManagementModel;
            if (vm.DocumentInfo!.GroupingType == DocumentGroupingType.Document)
                vm.NameOfDocumentOrEnvelope = vm.DocumentInfo!.DocumentName;
            if (vm.DocumentInfo.GroupingType == DocumentGroupingType.Envelope)
            {
                vm.NameOfDocumentOrEnvelope = vm.DocumentInfo!.EnvelopeName;
                await HandleEnvelopeStatusAsync();
            }

            // The bottom button is enabled only for documents created by the current user.
            vm.IsEnabledBottomButton = vm.DocumentInfo.Type == DocumentType.Self;
            // The page is freshly opened here, so no status change has happened yet.
            vm.DocumentOrEnvelopeStatusHasBeenChanged = false;

            // The access code is hidden for documents of type Self.
            if (vm.DocumentInfo.Type == DocumentType.Self)
            {
                vm.VisibleAccessCode = false;
            }
            
            // On failure, FailedToGetDocumentDetailAndStatus is passed back so the previous page
            // knows the detail could not be loaded.
            if (!await vm.InitDocumentDetailAndStatus())
            {
                NavigationParameters paramToListPage = new();
                paramToListPage.Add("FailedToGetDocumentDetailAndStatus", true);
                await vm.GoBackWithParams(paramToListPage);
            }
            else
            {
                // Teardown may have started during the awaits above; stopping here skips layout
                // building and event subscription on a page being destroyed.
                if (_beginDestroying)
                    return;
                InitAllSubLayouts();
                SubscribeEvents();
                // A completed document clears the shared DocumentStorage instance.
                if (vm.DocumentInfo.Status == DocumentState.Completed)
                    DocumentStorage.Instance.Reset();

                vm.HideLoading();
                // Runs after HideLoading, so any popup appears over the finished page.
                await vm.ShowPopupDriverLicenseCheckLimitOverIfNeeded();
            }
        }
        else if (parameters.ContainsKey("ReRequestComplete"))
        {
            // After a re-request, the existing DocumentInfo is reused; reassigning and the access
            // code are disabled while the data reloads.
            vm.ShowLoading();

            vm.IsEnabledReAssign = vm.IsEnabledAccessCode = false;
            FirebaseUtil.LogScreenViewIfNeed(parameters, _analyticsService,
                "document_detail_screen");
            
            // Only documents are refreshed through EnsureLatestDocumentInfo here; envelopes go
            // straight to their status handling below.
            if (vm.DocumentInfo?.GroupingType == DocumentGroupingType.Document)
            {
                vm.NameOfDocumentOrEnvelope = vm.DocumentInfo!.DocumentName;
                if (!await vm.EnsureLatestDocumentInfo())
                {
                    NavigationParameters paramToListPage = new();
                    paramToListPage.Add("FailedToGetLatestDocumentInfo", true);
                    await vm.GoBackWithParams(paramToListPage);
                    vm.HideLoading();
                    return;
                }
            }

            if (vm.DocumentInfo!.GroupingType == DocumentGroupingType.Envelope)
            {
                vm.NameOfDocumentOrEnvelope = vm.DocumentInfo!.EnvelopeName;
                await HandleEnvelopeStatusAsync();
            }

            // A re-requested item is marked not expired, and its icon and status are recomputed
            // before the detail is loaded.
            vm.DocumentInfo!.IsExpired = IsExpiration.NotExpired;
            vm.DocumentInfo.RefreshIconAndStatus();

            if (!await vm.InitDocumentDetailAndStatus())
            {
                NavigationParameters paramToListPage = new();
                paramToListPage.Add("FailedToGetDocumentDetailAndStatus", true);
                await vm.GoBackWithParams(paramToListPage);
                vm.HideLoading();
            }
            else
            {
                if (_beginDestroying)
                {
                    vm.HideLoading();
                    return;
                }

                InitAllSubLayouts();
                SubscribeEvents();
                vm.HideLoading();
            }
        }
        else if (parameters.ContainsKey("CancelSignatureComplete"))
        {
            // The same flag is forwarded to the root page, and that page's OnNavigatedTo is
            // invoked so it can react.
            NavigationParameters paramToListPage = new();
            paramToListPage.Add("CancelSignatureComplete", true);
            await _navigationInternalService.GoBackToRootInvokeCurrentPageOnNavigatedToAsync(paramToListPage);
        }
        else if (parameters.ContainsKey("SignatureCompleted") &&
                 parameters.TryGetValue<DocumentManagementModel>("SignatureCompleted", out var documentInfoModel))
        {
            // The signing flow passes back a model; after the refresh, only its Status is copied
            // onto DocumentInfo.
            vm.ShowLoading();
            vm.IsEnabledReAssign = vm.IsEnabledAccessCode = false;
            FirebaseUtil.LogScreenViewIfNeed(parameters, _analyticsService,
                "document_detail_screen");
            
            if (!await vm.EnsureLatestDocumentInfo())
            {
                NavigationParameters paramToListPage = new();
                paramToListPage.Add("FailedToGetLatestDocumentInfo", true);
                await vm.GoBackWithParams(paramToListPage);
                vm.HideLoading();
            }
            else
            {
                // This is set after EnsureLatestDocumentInfo has succeeded, so the status from the
                // signing flow is the one RefreshIconAndStatus below works from.
                vm.DocumentInfo!.Status = documentInfoModel.Status;

                if (vm.DocumentInfo!.GroupingType == DocumentGroupingType.Envelope)
                {
                    vm.NameOfDocumentOrEnvelope = vm.DocumentInfo!.EnvelopeName;
                    await HandleEnvelopeStatusAsync();
                }

                if (vm.DocumentInfo?.GroupingType == DocumentGroupingType.Document)
                    vm.NameOfDocumentOrEnvelope = vm.DocumentInfo!.DocumentName;

                vm.DocumentInfo!.RefreshIconAndStatus();
                vm.DocumentOrEnvelopeStatusHasBeenChanged = true;

                if (!await vm.InitDocumentDetailAndStatus())
                {
                    NavigationParameters paramToListPage = new();
                    paramToListPage.Add("FailedToGetDocumentDetailAndStatus", true);
                    await vm.GoBackWithParams(paramToListPage);
                    vm.HideLoading();
                }
                else
                {
                    // Signer editing controls are hidden, and the list shown follows the grouping
                    // type: signers for a document, the document list for an envelope.
                    vm.IsSignerChange = false;
                    vm.VisibleAccessCode = vm.VisibleSignerSelection = vm.VisibleReAssign = false;
                    vm.VisibleListSigners = vm.DocumentInfo?.GroupingType == DocumentGroupingType.Document;
                    vm.VisibleDocumentList = vm.DocumentInfo?.GroupingType == DocumentGroupingType.Envelope;
                    if (_beginDestroying)
                    {
                        vm.HideLoading();
                        return;
                    }

                    // Uses the signature-completed layout rather than InitAllSubLayouts.
                    UpdateLayoutSignatureCompleted();
                    SubscribeEvents();
                    vm.HideLoading();
                }
            }
        }
        else if (parameters.ContainsKey("SignatureError") || parameters.ContainsKey("SigningAuthorityRequired"))
        {
            // Handles a failed signature or a missing signing authority. The latest info and
            // detail are reloaded, then the layout depends on whether the current user is among
            // the signers.
            vm.ShowLoading();
            
            vm.IsEnabledReAssign = vm.IsEnabledAccessCode = false;
            FirebaseUtil.LogScreenViewIfNeed(parameters, _analyticsService,
                "document_detail_screen");
            
            if (!await vm.EnsureLatestDocumentInfo())
            {
                NavigationParameters paramToListPage = new();
                paramToListPage.Add("FailedToGetLatestDocumentInfo", true);
                await vm.GoBackWithParams(paramToListPage);
                vm.HideLoading();
            }
            else
            {
                if (vm.DocumentInfo!.GroupingType == DocumentGroupingType.Envelope)
                {
                    vm.NameOfDocumentOrEnvelope = vm.DocumentInfo!.EnvelopeName;
                    await HandleEnvelopeStatusAsync();
                }

                if (vm.DocumentInfo?.GroupingType == DocumentGroupingType.Document)
                    vm.NameOfDocumentOrEnvelope = vm.DocumentInfo!.DocumentName;

                vm.DocumentOrEnvelopeStatusHasBeenChanged = true;

                if (!await vm.InitDocumentDetailAndStatus())
                {
                    NavigationParameters paramToListPage = new();
                    paramToListPage.Add("FailedToGetDocumentDetailAndStatus", true);
                    await vm.GoBackWithParams(paramToListPage);
                    vm.HideLoading();
                    return;
                }

                // Matches the current user by the UserId held in MemoryStorage.
                var signer = vm.ListSigners.FirstOrDefault(arg => arg.UserId == MemoryStorage.Instance.UserId);
                // The current user is not among the signers, so events are never subscribed on
                // this path.
                if (signer == null)
                {
                    // If the SigningAuthorityRequired value is not a bool, the page only goes
                    // back.
                    if (parameters["SigningAuthorityRequired"] is not bool value)
                    {
                        await vm.GoBackOnly();
                        vm.HideLoading();
                        return;
                    }

                    // True shows the completed layout; false leaves the current layout unchanged.
                    // Either way loading is hidden and the method returns.
                    if (value)
                    {
                        UpdateLayoutSignatureCompleted();
                        vm.HideLoading();
                        return;
                    }

                    vm.HideLoading();
                    return;
                }
                
                // A rejected envelope signature gets the same control visibility and completed
                // layout as the SignatureCompleted branch.
                if (signer.SignedStatus == SignedStatus.EnvelopeSignRejected)
                {
                    vm.DocumentInfo!.RefreshIconAndStatus();

                    vm.IsSignerChange = false;
                    vm.VisibleAccessCode = vm.VisibleSignerSelection = vm.VisibleReAssign = false;
                    vm.VisibleListSigners = vm.DocumentInfo?.GroupingType == DocumentGroupingType.Document;
                    vm.VisibleDocumentList = vm.DocumentInfo?.GroupingType == DocumentGroupingType.Envelope;

                    if (_beginDestroying)
                    {
                        vm.HideLoading();
                        return;
                    }

                    UpdateLayoutSignatureCompleted();
                }

                // Runs for every matched signer, rejected or not; only the layout update above is
                // limited to the rejected case.
                SubscribeEvents();
                vm.HideLoading();
            }
        }
        else if (parameters.ContainsKey("StartInPersonPopup") &&
                 parameters.TryGetValue<bool>("StartInPersonPopup", out var showPopup))
        { 
            // True opens the document preview for in-person signing; false returns to the root
            // page through the in-person path.
            if (showPopup) {
                await vm?.PushPreviewDocumentFromPopupStartInPerson();
            } else {
                await vm?.BackToRootAsyncWithInPerson();
            }
        }
    }
}
