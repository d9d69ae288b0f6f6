using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

/// <summary>
/// コメント: the comments of an envelope for the signer, or the decline comments
/// (/sp/envelope/comment/search).
/// </summary>
public class SignerCommentsPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IEnvelopeService _envelopeService;
    private List<EnvelopeSignerCommentModel> _comments = new();

    public SignerCommentsPageViewModel(INavigationService navigationService, IEnvelopeService envelopeService)
    {
        _navigationService = navigationService;
        _envelopeService = envelopeService;
        Title = AppResources.Comment;
    }

    public List<EnvelopeSignerCommentModel> Comments
    {
        get => _comments;
        set
        {
            SetProperty(ref _comments, value);
            RaisePropertyChanged(nameof(VisibleNoComments));
        }
    }

    public bool VisibleNoComments => Comments.Count == 0;

    public DelegateCommand GoBackCommand => new(async () => await _navigationService.PopAsync());

    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        await base.InitializeAsync(parameters);
        var submenuState = parameters.GetValue<SubmenuState>("KeySubmenu");
        var dto = await _envelopeService.GetSignerComment(new EnvelopeSignerCommentRequest
        {
            EnvelopeId = submenuState?.EnvelopeId, EnvelopeSignerId = submenuState?.EnvelopeSignerId, EnvelopeSignToken = submenuState?.EnvelopeSignToken,
            SearchType = parameters.GetValue<EnvelopeCommentSearchType?>("SearchType") ?? EnvelopeCommentSearchType.CommentsForSigner,
        }, CancellationToken.None);
        if (!dto.IsStatusOk)
        {
            await ProcessErrorAsync(dto);
            return;
        }
        Comments = (dto.Result?.CommentsList ?? new()).Select(c => new EnvelopeSignerCommentModel
        {
            FullName = string.IsNullOrEmpty(c.OrganizeName) ? c.Name : $"{c.OrganizeName} {c.Name}", Comment = c.Comment,
        }).ToList();
    }
}
