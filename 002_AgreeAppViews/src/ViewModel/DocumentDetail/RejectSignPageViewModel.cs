using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Views.Model;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

/// <summary>
/// 署名拒否: the current signer declines the envelope ("KeySubmenu") with a reason
/// (/sp/envelope/rejectSign).
/// </summary>
public class RejectSignPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IEnvelopeService _envelopeService;
    private SubmenuState _submenuState;
    private string _rejectComment;

    public RejectSignPageViewModel(INavigationService navigationService, IEnvelopeService envelopeService)
    {
        _navigationService = navigationService;
        _envelopeService = envelopeService;
    }

    /// <summary>
    /// A reason is required: the button is enabled only once one is written.
    /// </summary>
    public string RejectComment
    {
        get => _rejectComment;
        set
        {
            SetProperty(ref _rejectComment, value);
            RaisePropertyChanged(nameof(IsEnabledBottomButton));
        }
    }

    public bool IsEnabledBottomButton => !string.IsNullOrWhiteSpace(RejectComment);

    public DelegateCommand GoBackCommand => new(async () => await _navigationService.PopAsync());

    public DelegateCommand RejectSignCommand => new(async () =>
    {
        if (IsBusy || !IsEnabledBottomButton) return;
        IsBusy = true;
        ShowBusyCursor();
        var dto = await _envelopeService.RejectSign(new EnvelopeRejectSignRequest
        {
            EnvelopeId = _submenuState?.EnvelopeId, EnvelopeSignerId = _submenuState?.EnvelopeSignerId,
            EnvelopeSignToken = _submenuState?.EnvelopeSignToken, Comment = RejectComment.Trim(),
        }, CancellationToken.None);
        HideBusyCursor();
        if (dto.IsStatusOk)
            await _navigationService.PushAsync<SignatureRejectedPopupPageViewModel>();
        else
            await ProcessErrorAsync(dto);
        IsBusy = false;
    });

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        _submenuState = parameters.GetValue<SubmenuState>("KeySubmenu");
        return base.InitializeAsync(parameters);
    }
}
