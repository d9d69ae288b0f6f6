/*
 * Final step of the card signing flow. It shows the card holder's data from the navigation
 * parameters. It signs the prepared Ac with the card through the platform service, which reports
 * back through a callback, and wraps that callback in a TaskCompletionSource so it can be awaited.
 * Only when signing succeeds does it register the signature with the personal data. The outcome
 * then shows an alert, the error handling or the completed popup.
 */
using AgreeApp.Logics.ApiDefinitions.MyNumber;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Service.Interfaces.MyNumber;
using AgreeApp.Logics.Service.Interfaces.YourSign;
using AgreeApp.Logics.Util;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace AgreeApp.Views.ViewModel.MyNumber;

/// <summary>
/// マイナンバー資格確認: shows the card's name, sex, birthday and address; the button signs the
/// registrationReady reply's Ac with the card's key and sends /sp/mynumber/registration, which
/// issues the certificate and signs the document, then shows the completed popup.
/// </summary>
public class MyNumberConfirmPageViewModel : MyNumberViewModelBase
{
    private readonly IYourSignPlatformService _yourSignPlatformService;
    private readonly IMyNumberService _myNumberService;
    private readonly IPageDialogService _pageDialogService;

    public MyNumberConfirmPageViewModel(INavigationService navigationService, IYourSignPlatformService yourSignPlatformService,
        IMyNumberService myNumberService, IPageDialogService pageDialogService) : base(navigationService)
    {
        _yourSignPlatformService = yourSignPlatformService;
        _myNumberService = myNumberService;
        _pageDialogService = pageDialogService;
    }

    /// <summary>
    /// Read from the stored parameters on every access, so it is null if the previous page did not
    /// pass "KeyPersonalInfo".
    /// </summary>
    public PersonalInfo PersonalInfo => _parameters.GetValue<PersonalInfo>("KeyPersonalInfo");

    private DelegateCommand _issueCertificateAndSignCommand;
    public DelegateCommand IssueCertificateAndSignCommand => _issueCertificateAndSignCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy) return;
        IsBusy = true;
        ShowBusyCursor();
        // The registration-ready reply comes from the "MyNumber" parameter. Both its Ac and its
        // queue Id are needed below.
        var ready = _parameters.GetValue<MyNumberRegistrationReadyDto>("MyNumber")?.Result;
        _yourSignPlatformService.SetAc(ready?.Ac);
        // The callback gets null on success or an exception message on failure. TrySetResult means
        // a second callback is ignored instead of throwing.
        var signed = new TaskCompletionSource<string>();
        _yourSignPlatformService.Sign(exceptionMessage => signed.TrySetResult(exceptionMessage));
        var error = await signed.Task;
        // When signing failed, registration is skipped and result stays null. The first branch
        // below handles that case before result is used.
        var result = error != null ? null : await _myNumberService.Registration(new MyNumberRegistrationRequest
        {
            MyNumberOrderQueuesId = ready?.MyNumberOrderQueuesId,
            Sig = _yourSignPlatformService.Signature,
            FullName = PersonalInfo?.FullName,
            Sex = PersonalInfo?.Sex,
            DateOfBirth = PersonalInfo?.DateOfBirth,
            Address = PersonalInfo?.Address,
        }, CancellationToken.None);
        HideBusyCursor();
        // Outcomes: a signing error shows its message; a response that was received but not OK
        // goes to ProcessErrorAsync; an OK response opens the completed popup; a failed connection
        // shows nothing here.
        if (error != null)
            await _pageDialogService.DisplayAlertAsync("", error, null, AppResources.CloseDialogButton);
        else if (result.ConnectionResult == ConnectionResult.Succeeded && !result.IsStatusOk)
            await ProcessErrorAsync(result);
        else if (result.ConnectionResult == ConnectionResult.Succeeded)
            await _navigationService.PushAsync<MyNumberCompletedPopupPageViewModel>();
        // Cleared on every path after the busy cursor is hidden, so the button can be tapped again
        // after an error.
        IsBusy = false;
    });
}
