/*
 * Shows the request's approvers, signers and receivers and sends each edit to its own page,
 * passing the shared request and the item under a key. Edit pages change Request directly; when
 * navigation returns here, OnNavigatedTo calls Refresh, which rebuilds all three lists from
 * Request. LoadAsync asks the server whether the sender's envelopes need approval and stores the
 * answer on Request, which shows or hides the approvers. Sorting mode turns signer taps into a
 * two-tap move, with the picked signer held between taps.
 */
using System.Collections.ObjectModel;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Enums;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Model.Request;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 宛先情報: the envelope's approvers (when the sender's envelopes need approval,
/// /sp/user/approver/get), signers and receivers, each opened for editing. While sorting, the
/// signers are removed or moved instead. "Next" needs every signer and receiver to be complete.
/// </summary>
public class SettingDestinationInfoPageViewModel : TemplateRequestViewModelBase
{
    private bool _isSortingSigners;
    /// <summary>
    /// The signer picked by the first tap in sorting mode, or null when none is picked. Toggling
    /// sorting mode clears it.
    /// </summary>
    private TemplateSignerModel _movingSigner;

    public SettingDestinationInfoPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        Title = AppResources.SettingDestinationInfoTitle;
    }

    public ObservableCollection<TemplateApproverModel> ListApprovers { get; } = new();

    public ObservableCollection<TemplateSignerModel> ListSigners { get; } = new();

    public ObservableCollection<TemplateReceiverModel> ListReceivers { get; } = new();

    /// <summary>
    /// Approvers are hidden both when approval is not needed and while the answer is still unknown
    /// (null).
    /// </summary>
    public bool VisibleApprovers => Request?.IsWorkflowSetting == true;

    public bool IsSortingSigners
    {
        get => _isSortingSigners;
        set => SetProperty(ref _isSortingSigners, value);
    }

    /// <summary>
    /// At least one signer is required. Receivers may be none, since All on an empty list is true.
    /// </summary>
    public bool IsEnabledButtonNext => ListSigners.Count > 0 && ListSigners.All(s => s.IsValidInfomation) && ListReceivers.All(r => r.IsValidInfomation);

    public DelegateCommand AddApproverCommand => new(async () => await _navigationService.PushAsync<SettingDestinationApproverEditPageViewModel>(RequestParameters()));

    public DelegateCommand<TemplateApproverModel> EditApproverCommand => new(async approver =>
        await _navigationService.PushAsync<SettingDestinationApproverEditPageViewModel>(RequestParameters("KeyApprover", approver)));

    public DelegateCommand<TemplateApproverModel> DeleteApproverCommand => new(approver =>
    {
        Request.Approvers.Remove(approver);
        Request.RenumberApprovers();
        Refresh();
    });

    public DelegateCommand<TemplateSignerModel> EditSignerCommand => new(async signer =>
        await _navigationService.PushAsync<SettingDestinationSignerEditPageViewModel>(RequestParameters("KeySigner", signer)));

    public DelegateCommand<TemplateSignerModel> SwitchAndOrSignCommand => new(signer =>
    {
        Request.SwitchAndOrSign(signer);
        Refresh();
    });

    public DelegateCommand SortSignersCommand => new(() =>
    {
        IsSortingSigners = !IsSortingSigners;
        _movingSigner = null;
        Refresh();
    });

    /// <summary>
    /// The trash bin slides the row aside, showing its "Delete" behind.
    /// </summary>
    public DelegateCommand<Grid> SignerTrashBinCommand => new(cell => cell.FindByName<View>("gridBackgroundApprover").TranslationX = -DynamicSize.CalculateSize(60));

    public DelegateCommand<TemplateSignerModel> DeleteSignerCommand => new(signer =>
    {
        Request.RemoveSigner(signer);
        Refresh();
    });

    /// <summary>
    /// A tap on a row slid aside closes it; otherwise the first tap picks the signer to move and the
    /// next moves it to the tapped row (a second tap on the same row lets it go).
    /// </summary>
    public DelegateCommand<Grid> SortableSignerTapCommand => new(cell =>
    {
        var content = cell.FindByName<View>("gridBackgroundApprover");
        // A tap on a slid row only closes it; it neither picks nor moves a signer.
        if (content.TranslationX != 0)
            content.TranslationX = 0;
        else if (_movingSigner == null)
        {
            _movingSigner = (TemplateSignerModel)cell.BindingContext;
            content.BackgroundColor = Styles.Colors.SettingButtonHighlightColor;
        }
        else
        {
            // Tapping the picked row again drops the pick without moving anything. In both cases
            // the pick is cleared and the rows are rebuilt.
            if (_movingSigner != cell.BindingContext)
                Request.MoveSigner(_movingSigner, (TemplateSignerModel)cell.BindingContext);
            _movingSigner = null;
            Refresh();
        }
    });

    public DelegateCommand AddReceiverCommand => new(async () => await _navigationService.PushAsync<SettingDestinationReceiverEditPageViewModel>(RequestParameters()));

    public DelegateCommand<TemplateReceiverModel> EditReceiverCommand => new(async receiver =>
        await _navigationService.PushAsync<SettingDestinationReceiverEditPageViewModel>(RequestParameters("KeyReceiver", receiver)));

    public DelegateCommand NextCommand => new(async () =>
    {
        // The command checks the same condition itself, so it does nothing while a signer or
        // receiver is incomplete.
        if (IsEnabledButtonNext)
            await NextOrBackAsync<TemplateConfirmSignaturePositionPageViewModel>();
    });

    public override async Task LoadAsync()
    {
        // The server is asked only while the setting is unknown or during a refresh; otherwise the
        // stored answer is reused. With no result, the value stays as it was.
        if (Request.IsWorkflowSetting == null || IsRefreshing)
        {
            var dto = await CallAsync(token => _templateService.GetApproverUser(new ApproverUserRequest(), token));
            if (dto != null)
                Request.IsWorkflowSetting = dto.Result?.IsWorkflowSetting == IsWorkflowSetting.Setting;
        }
        Refresh();
    }

    public override void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        // Skipped while Request is null, because Refresh reads it.
        if (Request != null)
            Refresh();
    }

    /// <summary>
    /// Rebuilds the rows from the request, so the rows show what the edit screens changed.
    /// </summary>
    private void Refresh()
    {
        ListApprovers.Clear();
        foreach (var approver in Request.Approvers)
        {
            // The separator is hidden only under the last approver, found by reference comparison.
            approver.IsVisibleLineSeparator = approver != Request.Approvers[^1];
            ListApprovers.Add(approver);
        }
        // Signers are copied only after ArrangeSigners, so the rows reflect whatever order it
        // leaves.
        Request.ArrangeSigners();
        ListSigners.Clear();
        foreach (var signer in Request.Signers)
            ListSigners.Add(signer);
        ListReceivers.Clear();
        foreach (var receiver in Request.Receivers)
        {
            receiver.IsVisibleLineSeparator = receiver != Request.Receivers[^1];
            ListReceivers.Add(receiver);
        }
        RaisePropertyChanged(nameof(VisibleApprovers));
        // IsEnabledButtonNext is computed rather than stored, so it is raised by hand after each
        // rebuild for the button to re-evaluate.
        RaisePropertyChanged(nameof(IsEnabledButtonNext));
    }
}
