using System.Collections.ObjectModel;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Enums;
using AgreeApp.Views.Model.Request;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 宛先情報: the envelope's approvers (when the sender's envelopes need approval,
/// /sp/user/approver/get), signers and receivers, each opened for editing. "Next" needs every
/// signer and receiver to be complete.
/// </summary>
public class SettingDestinationInfoPageViewModel : TemplateRequestViewModelBase
{
    public SettingDestinationInfoPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        Title = AppResources.SettingDestinationInfoTitle;
    }

    public ObservableCollection<TemplateApproverModel> ListApprovers { get; } = new();

    public ObservableCollection<TemplateSignerModel> ListSigners { get; } = new();

    public ObservableCollection<TemplateReceiverModel> ListReceivers { get; } = new();

    public bool VisibleApprovers => Request?.IsWorkflowSetting == true;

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

    public DelegateCommand AddReceiverCommand => new(async () => await _navigationService.PushAsync<SettingDestinationReceiverEditPageViewModel>(RequestParameters()));

    public DelegateCommand<TemplateReceiverModel> EditReceiverCommand => new(async receiver =>
        await _navigationService.PushAsync<SettingDestinationReceiverEditPageViewModel>(RequestParameters("KeyReceiver", receiver)));

    public DelegateCommand NextCommand => new(async () =>
    {
        if (IsEnabledButtonNext)
            await NextOrBackAsync<TemplateConfirmSignaturePositionPageViewModel>();
    });

    public override async Task LoadAsync()
    {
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
            approver.IsVisibleLineSeparator = approver != Request.Approvers[^1];
            ListApprovers.Add(approver);
        }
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
        RaisePropertyChanged(nameof(IsEnabledButtonNext));
    }
}
