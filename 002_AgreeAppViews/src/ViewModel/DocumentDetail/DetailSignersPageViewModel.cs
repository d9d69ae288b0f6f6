/*
 * Shows the signers of one document in an envelope, taken from the "DetailListSignersInfoModel"
 * parameter, together with the envelope's document detail and an optional submenu state. The
 * preview command copies the envelope's document, puts in this document's id, name and control
 * number, and pushes the preview page in preview-only mode. The submenu button appears only when a
 * submenu state was passed, and that state is forwarded to the submenu popup.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.PreviewDocuments;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

/// <summary>
/// 入力者明細: the signers of one document of an envelope ("DetailListSignersInfoModel"), with a
/// link that shows the document.
/// </summary>
public class DetailSignersPageViewModel : ViewModelBase, ISubmenu
{
    private readonly INavigationService _navigationService;
    private DetailListSignersInfoModel _info;
    private DocumentManagementModel _documentInfo;
    private SubmenuState _submenuState;

    public DetailSignersPageViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    /// <summary>
    /// These properties are computed from _info, so they all refresh together through the
    /// empty-name notification in InitializeAsync.
    /// </summary>
    public string DocumentName => _info?.DocumentName;

    /// <summary>
    /// An empty list is returned when no info was given, so ListSignerHasData reads false rather
    /// than failing on null.
    /// </summary>
    public List<SignerInfoModel> ListSigners => _info?.ListSignersInfo ?? new();

    public bool ListSignerHasData => ListSigners.Count > 0;

    public string PreviewButtonText => AppResources.DocumentDetail_btnCheckTheDocument;

    /// <summary>
    /// The signers screen has no action of its own at the bottom.
    /// </summary>
    public bool VisibleBottomButton { get; }

    /// <summary>
    /// True only when a "KeySubmenu" state was passed.
    /// </summary>
    public bool VisibleSubmenu => _submenuState != null;

    public DelegateCommand GoBackCommand => new(async () => await _navigationService.PopAsync());

    /// <summary>
    /// Shows this document only, without signing.
    /// </summary>
    public DelegateCommand PreviewCommand => new(async () =>
    {
        if (IsBusy) return;
        IsBusy = true;
        // The fields are set on the ShallowCopy result, not on _documentInfo; with no document
        // detail the preview is pushed with null.
        var document = _documentInfo?.ShallowCopy();
        if (document != null)
        {
            // _info is read without a null check here, so the signers info must be present
            // whenever a document detail was passed.
            document.DocumentInfoId = _info.DocumentInfoId;
            document.DocumentName = _info.DocumentName;
            document.ControlNumber = _info.ControlNumber;
        }
        await _navigationService.PushAsync<PreviewDocumentPageViewModel>(new NavigationParameters { { "KeyPreviewDocumentOnly", document } });
        IsBusy = false;
    });

    public DelegateCommand OpenSubmenuCommand => new(async () =>
        await _navigationService.PushAsync<EnvelopeSubmenuPopupPageViewModel>(new NavigationParameters { { "KeySubmenu", _submenuState } }));

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        _info = parameters.GetValue<DetailListSignersInfoModel>("DetailListSignersInfoModel");
        _documentInfo = parameters.GetValue<DocumentManagementModel>("DocumentDetail");
        _submenuState = parameters.GetValue<SubmenuState>("KeySubmenu");
        // An empty property name tells bindings that every property may have changed, which
        // refreshes the computed ones above.
        RaisePropertyChanged(string.Empty);
        return base.InitializeAsync(parameters);
    }
}
