using System.Collections.Generic;
using System.Threading.Tasks;
using AgreeApp.Logics.Enums;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.PreviewDocuments;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

/// <summary>
/// 封筒メニュー: the envelope's "…" menu ("KeySubmenu"): the sender's comments, the decline
/// comments of a declined envelope, and declining to sign while it is the user's turn.
/// </summary>
public class EnvelopeSubmenuPopupPageViewModel : PopupViewModelBase
{
    private readonly INavigationService _navigationService;
    private SubmenuState _submenuState;
    private List<EnvelopeDetailDocumentInfoModel> _listDocuments;

    public EnvelopeSubmenuPopupPageViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    public bool VisibleSignerComments => !string.IsNullOrEmpty(_submenuState?.EnvelopeSignToken);

    public bool VisibleDeclineComments => VisibleSignerComments && _submenuState.IsRejected;

    /// <summary>
    /// Declining is offered on the detail, not while the document is being signed in person.
    /// </summary>
    public bool VisibleRejectSign => _submenuState?.CanReject == true && !(_submenuState.IsInScreenPreviewDocument && _submenuState.IsInPerson == IsInpersonSignature.Yes);

    public bool VisibleSignerReport => _submenuState?.DocumentInfo?.Status == DocumentState.Completed;

    public DelegateCommand CloseCommand => new(async () => await CloseAsync(true));

    public DelegateCommand SignerCommentsCommand => new(async () => await OpenAsync<SignerCommentsPageViewModel>(EnvelopeCommentSearchType.CommentsForSigner));

    public DelegateCommand DeclineCommentsCommand => new(async () => await OpenAsync<SignerCommentsPageViewModel>(EnvelopeCommentSearchType.DeclineComments));

    public DelegateCommand RejectSignCommand => new(async () => await OpenAsync<RejectSignPageViewModel>(null));

    public DelegateCommand SignerReportCommand => new(async () =>
    {
        if (IsBusy) return;
        IsBusy = true;
        await _navigationService.PushAsync<PreviewDocumentPageViewModel>(new NavigationParameters { { "KeyCertificateConclusion", _submenuState.DocumentInfo }, { "KeyListDocuments", _listDocuments } });
        IsBusy = false;
    });

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        _submenuState = parameters.GetValue<SubmenuState>("KeySubmenu");
        _listDocuments = parameters.GetValue<List<EnvelopeDetailDocumentInfoModel>>("KeyListDocuments");
        RaisePropertyChanged(string.Empty);
        return base.InitializeAsync(parameters);
    }

    private async Task OpenAsync<TViewModel>(EnvelopeCommentSearchType? searchType)
    {
        if (IsBusy) return;
        IsBusy = true;
        await _navigationService.PushAsync<TViewModel>(new NavigationParameters { { "KeySubmenu", _submenuState }, { "SearchType", searchType } });
        IsBusy = false;
    }
}
