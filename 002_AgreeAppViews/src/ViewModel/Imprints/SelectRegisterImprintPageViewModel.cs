/*
 * Shows the user's registered imprints in a list, lets the user pick one to return to the calling
 * page, and lets the user delete one after a confirm dialog. InitializeAsync fills Imprints once
 * from the signature service and flags the one whose Id matches the stored default imprint Id.
 * DeleteCommand removes entries from that same collection. Both ways back read Imprints.Count, so
 * the caller learns how many imprints remain after any deletions.
 */
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace AgreeApp.Views.ViewModel.Imprints;

/// <summary>
/// One registered imprint in the list; IsDefault marks the default imprint.
/// </summary>
public record RegisteredImprintModel(string Id, ImageSource Image, string FileName, bool IsDefault);

/// <summary>
/// 登録済み印影の選択: the user's imprints (/sp/signature/get). A tapped one goes back to the
/// caller ("KeyImprintToSelectImprintPage", KeyImprintToSelectId); one can be deleted
/// (/sp/signature/delete). Going back always reports the number left ("TotalSignatures").
/// </summary>
public class SelectRegisterImprintPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly ISignatureService _signatureService;
    private readonly IPageDialogService _pageDialogService;
    private readonly IAnalyticsService _analyticsService;

    public SelectRegisterImprintPageViewModel(INavigationService navigationService, ISignatureService signatureService,
        IPageDialogService pageDialogService, IAnalyticsService analyticsService)
    {
        _navigationService = navigationService;
        _signatureService = signatureService;
        _pageDialogService = pageDialogService;
        _analyticsService = analyticsService;
    }

    /// <summary>
    /// Filled only in InitializeAsync, in the order the service returns them; after that only
    /// DeleteCommand changes it.
    /// </summary>
    public ObservableCollection<RegisteredImprintModel> Imprints { get; } = new();

    private DelegateCommand _goBackCommand;
    /// <summary>
    /// Plain back still sends the count, so a caller can react to deletions made here even when
    /// nothing was picked.
    /// </summary>
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () =>
        await _navigationService.PopAsync(new NavigationParameters { { "TotalSignatures", Imprints.Count } }));

    private DelegateCommand<RegisteredImprintModel> _selectCommand;
    /// <summary>
    /// Sends the image and the Id under separate keys, together with the count as it is after any
    /// deletions.
    /// </summary>
    public DelegateCommand<RegisteredImprintModel> SelectCommand => _selectCommand ??= new DelegateCommand<RegisteredImprintModel>(async imprint =>
        await _navigationService.PopAsync(new NavigationParameters
        {
            { "KeyImprintToSelectImprintPage", imprint.Image },
            { ParameterKey.KeyImprintToSelectId, imprint.Id },
            { "TotalSignatures", Imprints.Count },
        }));

    private DelegateCommand<RegisteredImprintModel> _deleteCommand;
    public DelegateCommand<RegisteredImprintModel> DeleteCommand => _deleteCommand ??= new DelegateCommand<RegisteredImprintModel>(async imprint =>
    {
        // The flag stays set while the confirm dialog is open, so a second tap on delete cannot
        // open another dialog or send a second request.
        if (IsBusy)
            return;

        IsBusy = true;
        if (await _pageDialogService.DisplayAlertAsync("", AppResources.DeleteImprint_ConfirmMessage, AppResources.Delete, AppResources.Cancel))
        {
            // Runs only when the user chooses Delete in the dialog. CancellationToken.None means
            // leaving the page does not cancel the request.
            var response = await _signatureService.DeleteSignature(imprint.Id, CancellationToken.None);
            if (response.IsStatusOk)
            {
                // The row is removed only after the server accepts the delete; on failure the list
                // is unchanged and ProcessErrorAsync handles the response.
                Imprints.Remove(imprint);
                // Logs a count of one because each command call deletes a single imprint.
                _analyticsService.LogDeleteSeal(1);
            }
            else
            {
                await ProcessErrorAsync(response);
            }
        }
        // Reached after a confirmed delete and also after Cancel, so the command is usable again
        // either way.
        IsBusy = false;
    });

    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        // The Include option asks for the image data as well, which the list rows need. If the
        // call fails, the list stays empty.
        var response = await _signatureService.GetSignature(SignatureIncludingData.Include, CancellationToken.None);
        if (!response.IsStatusOk)
        {
            await ProcessErrorAsync(response);
            return;
        }
        // When no signature's Id equals this value, every row gets IsDefault false.
        var defaultImprintId = await _signatureService.GetDefaultImprintId();
        foreach (var signature in response.Signatures)
        {
            Imprints.Add(new RegisteredImprintModel(signature.Id, signature.SignatureImageSource, signature.FileName, signature.Id == defaultImprintId));
        }
    }
}
