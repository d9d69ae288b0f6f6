using System;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace AgreeApp.Views.ViewModel.Imprints;

/// <summary>
/// Registers a new imprint (/sp/signature/register). Once the server has it, the screen goes back
/// with the image in "KeyImprintToSelectImprintPage" and its id in KeyImprintToSelectId, the keys
/// the profile edit reads.
/// </summary>
public abstract class ImprintRegisterViewModelBase : ViewModelBase
{
    protected readonly INavigationService _navigationService;
    protected readonly ISignatureService _signatureService;
    protected readonly IPageDialogService _pageDialogService;
    protected readonly IAnalyticsService _analyticsService;

    protected ImprintRegisterViewModelBase(INavigationService navigationService, ISignatureService signatureService,
        IPageDialogService pageDialogService, IAnalyticsService analyticsService)
    {
        _navigationService = navigationService;
        _signatureService = signatureService;
        _pageDialogService = pageDialogService;
        _analyticsService = analyticsService;
    }

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await RunOnceAsync(() => _navigationService.GoBackAsync()));

    /// <summary>
    /// Ignores taps while another action of the screen is running.
    /// </summary>
    protected async Task RunOnceAsync(Func<Task> action)
    {
        if (IsBusy)
            return;

        IsBusy = true;
        try
        {
            await action();
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Nothing is sent without image data. Too many imprints (status 62 or 1001) and a too large
    /// image (15) get their own message; other errors the common handling.
    /// </summary>
    protected async Task RegisterAsync(ImageSource image, string base64, string fileName, string sealKind)
    {
        if (base64 == null)
            return;

        var response = await _signatureService.RegisterImprint(base64, fileName, CancellationToken.None);
        if (response.IsStatusOk)
        {
            _analyticsService.LogCreateSeal(sealKind);
            await _navigationService.PopAsync(new NavigationParameters
            {
                { "KeyImprintToSelectImprintPage", image },
                { ParameterKey.KeyImprintToSelectId, response.SignatureId },
            });
        }
        else if (response.Status is "62" or "1001")
        {
            await _pageDialogService.DisplayAlertAsync("", AppResources.MaximumRegisterSignaturesMessage, AppResources.CloseDialogButton);
        }
        else if (response.Status == "15")
        {
            await _pageDialogService.DisplayAlertAsync("", AppResources.FileSizeTooLargeMessage, AppResources.CloseDialogButton);
        }
        else
        {
            await ProcessErrorAsync(response);
        }
    }
}
