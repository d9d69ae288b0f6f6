/*
 * Lets the user pick the imprint for one sign box of the preview. The choices are a registered
 * signature loaded from the server, a handwritten one drawn on the signature pad, or registering a
 * new imprint. The preview opens this page with New navigation and passes three things: whether
 * the box is the main one, any earlier handwriting, and whether only handwriting is allowed. These
 * are kept in fields because later returns to this page, from the pad or from registration, do not
 * carry them. A picked or drawn imprint goes through ReturnAsync, which pops back to the preview
 * with a SignImageModel under "KeyImprintSelected".
 */
using System.Collections.ObjectModel;
using AgreeApp.Logics.ApiDefinitions.Signatures;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Service.Interfaces.Signatures;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.PreviewDocuments;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.SignaturePad;
using Prism.Commands;
using Prism.Navigation;
using NavigationMode = Prism.Navigation.NavigationMode;

namespace AgreeApp.Views.ViewModel.PreviewDocuments;

/// <summary>
/// 印影選択画面: picks the imprint of one sign box, a registered one or a handwritten signature
/// drawn on the signature pad, and hands it back to the preview (KeyImprintSelected).
/// </summary>
public class ImprintSelectedPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly ISignatureService _signatureService;
    /// <summary>
    /// Copied onto each returned SignImageModel. The preview sets it for a box without a field id,
    /// so the main box can be told apart from an additional one.
    /// </summary>
    private bool _isMainSignature;
    /// <summary>
    /// Read only on the first open. It also decides that a later return with no drawing pops
    /// straight back to the preview, because this page then has no list to show.
    /// </summary>
    private bool _isHandwriteOnly;
    /// <summary>
    /// Earlier handwriting, handed to the pad under KeyPreviewDocumentEditSignImage and sent back
    /// with a new drawing.
    /// </summary>
    private string _handwrittenData;

    public ImprintSelectedPageViewModel(INavigationService navigationService, ISignatureService signatureService)
    {
        _navigationService = navigationService;
        _signatureService = signatureService;
        Title = AppResources.SelectAnotherImprintSignature;
    }

    /// <summary>
    /// Filled only by LoadImprintsAsync, which clears it first, so reloading never duplicates rows.
    /// </summary>
    public ObservableCollection<SignatureResult> Imprints { get; } = new();

    /// <summary>
    /// The navigation mode and keys say what happened. New is the first open from the preview. A
    /// KeyFromToSignaturePad image means the pad returned a drawing. KeyImprintToSelectId asks for
    /// the list to be loaded again. Any other return while handwriting-only means the user left the
    /// pad without drawing.
    /// </summary>
    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        // The preview's parameters are read only on the first open. Reading them on a back
        // navigation would reset these fields to their defaults.
        if (parameters.GetValue<NavigationMode>(KnownNavigationParameters.NavigationMode) == NavigationMode.New)
        {
            _isMainSignature = parameters.GetValue<bool>("KeyIsMainSignature");
            // The preview's handwriting wins; DocumentStorage's sign image is the fallback when
            // the preview sent null.
            _handwrittenData = parameters.GetValue<string>(ParameterKey.KeyPreviewDocumentEditSignImage) ?? DocumentStorage.Instance.SignImage?.HandwrittenData;
            // An in-person guest held to handwriting goes straight to the pad.
            _isHandwriteOnly = parameters.GetValue<bool>(ParameterKey.KeyPushSignaturePadPageInPerson);
            // Handwriting-only skips loading the list and opens the pad at once, so the guest
            // never sees registered imprints.
            if (_isHandwriteOnly)
                HandwrittenCommand.Execute();
            else
                await LoadImprintsAsync();
        }
        else if (parameters.TryGetValue(ParameterKey.KeyFromToSignaturePad, out ImageSource image))
        {
            // A drawing from the pad becomes a one-time imprint (ThisTimeOnly). It keeps the pad's
            // handwriting data, which the preview passes back here when the box is edited again,
            // and the page closes at once.
            await ReturnAsync(new SignImageModel
            {
                Type = SignImageType.ThisTimeOnly,
                SignImage = image,
                HandwrittenData = parameters.GetValue<string>(ParameterKey.KeyPreviewDocumentEditSignImage),
            });
        }
        else if (parameters.ContainsKey(ParameterKey.KeyImprintToSelectId))
        {
            // Only the presence of the key matters; its value is not read.
            await LoadImprintsAsync();
        }
        else if (_isHandwriteOnly)
        {
            // The guest left the pad without drawing, and there is nothing else here for them, so
            // this page closes too.
            await _navigationService.PopAsync();
        }
    }

    /// <summary>
    /// Loads the user's signatures with their data. On a failed connection or an error status the
    /// list is left as it was; an error status goes to ProcessErrorAsync first.
    /// </summary>
    private async Task LoadImprintsAsync()
    {
        ShowBusyCursor();
        var result = await _signatureService.GetSignature(SignatureIncludingData.Include, CancellationToken.None);
        HideBusyCursor();
        if (result.ConnectionResult != ConnectionResult.Succeeded)
            return;
        if (!result.IsStatusOk)
        {
            await ProcessErrorAsync(result);
            return;
        }
        Imprints.Clear();
        // Entries without SignatureData are dropped. For example, three results with one empty
        // give two rows.
        foreach (var imprint in result.Signatures.Where(x => !string.IsNullOrEmpty(x.SignatureData)))
            Imprints.Add(imprint);
    }

    private Task ReturnAsync(SignImageModel signImage)
    {
        // Set here, not by each caller, so every return carries the flag the preview sent.
        signImage.IsMainSignature = _isMainSignature;
        return _navigationService.PopAsync(new NavigationParameters { { "KeyImprintSelected", signImage } });
    }

    private DelegateCommand<SignatureResult> _selectImprintCommand;
    /// <summary>
    /// A registered imprint goes back with its id as well as its image. The preview's sign request
    /// then sends the id instead of image data.
    /// </summary>
    public DelegateCommand<SignatureResult> SelectImprintCommand => _selectImprintCommand ??= new DelegateCommand<SignatureResult>(async imprint =>
        await ReturnAsync(new SignImageModel { Type = SignImageType.UserRegistered, SignId = imprint.Id, SignImage = imprint.SignatureImageSource }));

    private DelegateCommand _handwrittenCommand;
    public DelegateCommand HandwrittenCommand => _handwrittenCommand ??= new DelegateCommand(async () =>
    {
        // The pad always gets KeyTedToSignaturePad false and the earlier handwriting.
        var parameters = new NavigationParameters
        {
            { ParameterKey.KeyTedToSignaturePad, false },
            { ParameterKey.KeyPreviewDocumentEditSignImage, _handwrittenData },
        };
        // The guest is offered no other imprint; the pad knows the in-person preview opened it.
        if (_isHandwriteOnly)
        {
            parameters.Add(ParameterKey.KeyFromImprintSelectedDocInPerson, false);
            parameters.Add(ParameterKey.KeyPushSignaturePadPageInPerson, true);
        }
        // The pad is reached through SignturePageMiddlePageViewModel. A return with
        // KeyFromToSignaturePad is handled in OnNavigatedTo.
        await _navigationService.PushAsync<SignturePageMiddlePageViewModel>(parameters);
    });

    private DelegateCommand _createImprintCommand;
    public DelegateCommand CreateImprintCommand => _createImprintCommand ??= new DelegateCommand(async () =>
        await _navigationService.NavigateAsync("RegisterImprintPageViewModel"));

    private DelegateCommand _goBackCommand;
    /// <summary>
    /// Pops without "KeyImprintSelected", so the preview gets no new imprint.
    /// </summary>
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await _navigationService.PopAsync());
}
