/*
 * Closes the in-person signing popup and passes the page below a StartInPersonPopup result: true
 * to sign in person now, false to sign later. The signer and the sign-later envelope arrive as
 * navigation parameters. When both are present, signing later first sets that signer's status to
 * Opened through the envelope service, then closes. CloseWithAsync holds IsBusy during the pop, so
 * repeated taps on either button are ignored.
 */
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 対面署名ポップアップ: start in-person signing now (StartInPersonPopup = true) or later (false).
/// When a suspended envelope of a cancelled signer is given, signing later reopens it for that signer.
/// </summary>
public class TemplateStartInPersonSigningPopupViewModel : PopupViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IEnvelopeService _envelopeService;
    private SignerInfoModel _signerInfo;
    private DocumentManagementModel _signLaterEnvelope;

    public TemplateStartInPersonSigningPopupViewModel(INavigationService navigationService, IEnvelopeService envelopeService)
    {
        _navigationService = navigationService;
        _envelopeService = envelopeService;
    }

    public override void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        // The ??= keeps the values from the first navigation, so a later OnNavigatedTo with other
        // or missing parameters does not replace them.
        _signerInfo ??= parameters.GetValue<SignerInfoModel>("KeySignerInfo");
        _signLaterEnvelope ??= parameters.GetValue<DocumentManagementModel>("KeyDetermineSignLaterEnvelope");
    }

    private DelegateCommand _inPersonSigningCommand;
    public DelegateCommand InPersonSigningCommand => _inPersonSigningCommand ??= new DelegateCommand(async () => await CloseWithAsync(true));

    private DelegateCommand _signLaterCommand;
    public DelegateCommand SignLaterCommand => _signLaterCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy) return;
        if (_signLaterEnvelope != null && _signerInfo != null)
        {
            var result = await _envelopeService.UpdateStatus(new EnvelopeUpdateStatusResquest { EnvelopeId = _signLaterEnvelope.EnvelopeId,
                EnvelopeSignerId = _signerInfo.SignerId, EnvelopeSignToken = _signerInfo.SignToken, SignStatus = EnvelopeSignerStatus.Opened }, CancellationToken.None);
            // An error answered by the server is shown. A connection failure is passed over, and
            // in both cases the popup still closes with false.
            if (result.ConnectionResult == ConnectionResult.Succeeded && !result.IsStatusOk)
                await ProcessErrorAsync(result);
        }
        await CloseWithAsync(false);
    });

    private async Task CloseWithAsync(bool startInPerson)
    {
        // IsBusy stays set while the pop runs, so a second tap on either button returns here.
        if (IsBusy) return;
        IsBusy = true;
        await _navigationService.PopAsync(new NavigationParameters { { "StartInPersonPopup", startInPerson } });
        IsBusy = false;
    }
}
