/*
 * Backs a popup asking whether an imprint, whose id arrives in the navigation parameters, should
 * become the default. InitializeAsync stores the id, and the Yes command later passes it to the
 * signature service before closing. Yes and No both pop the owner page's navigation with a boolean
 * under "SetDefaultImage" so the page below can read the answer. Return closes with no parameters.
 */
using System.Threading.Tasks;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Authentication;

/// <summary>
/// 既定画像の設定: asks whether the imprint in KeyImprintToSelectId becomes the default. Yes sets
/// it; Yes and No close with the answer in "SetDefaultImage", Return closes without one.
/// </summary>
public class SetDefaultImagePageViewModel : PopupViewModelBase
{
    private readonly ISignatureService _signatureService;
    /// <summary>
    /// Set only in InitializeAsync; the Yes command relies on that having run first.
    /// </summary>
    private string _signatureId;

    public SetDefaultImagePageViewModel(ISignatureService signatureService)
    {
        _signatureService = signatureService;
    }

    private DelegateCommand _setDefaultImageCommand;
    public DelegateCommand SetDefaultImageCommand => _setDefaultImageCommand ??= new DelegateCommand(async () =>
    {
        // Awaited before closing, so the answer true is sent only after the service call has
        // finished; if the call throws, no answer is sent.
        await _signatureService.SetDefaultImprint(_signatureId);
        await CloseWithAnswerAsync(true);
    });

    private DelegateCommand _noSetDefaultImageCommand;
    public DelegateCommand NoSetDefaultImageCommand => _noSetDefaultImageCommand ??= new DelegateCommand(async () => await CloseWithAnswerAsync(false));

    private DelegateCommand _returnCommand;
    public DelegateCommand ReturnCommand => _returnCommand ??= new DelegateCommand(async () => await CloseAsync(true));

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        _signatureId = parameters.GetValue<string>(ParameterKey.KeyImprintToSelectId);
        return base.InitializeAsync(parameters);
    }

    private Task CloseWithAnswerAsync(bool isDefault)
    {
        // Uses the navigation service of the page that owns this popup rather than an injected
        // one, and animates the pop.
        return GetOwnerPage().CreateNavigationService().PopAsync(new NavigationParameters { { "SetDefaultImage", isDefault } }, true);
    }
}
