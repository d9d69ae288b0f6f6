/*
 * Lets the user pick an approver for the request, either adding one or overwriting the one passed
 * in as "KeyApprover". LoadAsync fetches the approver hierarchy once and flattens it into a cached
 * list of distinct users in hierarchy order. It marks each user already among the approvers and
 * builds the department choices. Filter then narrows that cached list whenever the department or
 * search text changes, without another server call. A tap copies the user into the request and
 * pops back.
 */
using System.Collections.ObjectModel;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Views.Model.Request;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 承認者 add/replace: the users who may approve (/sp/user/approver/get), found by name or e-mail
/// and department; a tapped user is added to the approvers, or replaces the approver being edited.
/// </summary>
public class SettingDestinationApproverEditPageViewModel : TemplateRequestViewModelBase
{
    /// <summary>
    /// The full result of the last load. Filter reads only this list, so nothing shows until
    /// LoadAsync has filled it.
    /// </summary>
    private List<TemplateApproverModel> _users = new();
    /// <summary>
    /// Non-null while an existing approver is being replaced; null while adding.
    /// </summary>
    private TemplateApproverModel _replaced;
    private TemplateDepartmentModel _selectedDepartment;
    private string _searchUserName;

    public SettingDestinationApproverEditPageViewModel(INavigationService navigationService) : base(navigationService)
    {
    }

    public ObservableCollection<TemplateApproverModel> ListUsers { get; } = new();

    public ObservableCollection<TemplateDepartmentModel> ListDepartments { get; } = new();

    public TemplateDepartmentModel SelectedDepartment
    {
        get => _selectedDepartment;
        set
        {
            SetProperty(ref _selectedDepartment, value);
            Filter();
        }
    }

    public string SearchUserName
    {
        get => _searchUserName;
        set
        {
            SetProperty(ref _searchUserName, value);
            Filter();
        }
    }

    public bool IsRefreshEnabled => true;

    public DelegateCommand SearchUserCommand => new(Filter);

    public DelegateCommand<TemplateApproverModel> AddOrReplaceApproverCommand => new(async user =>
    {
        // Users already among the approvers are ignored, so one user cannot be added twice.
        if (user == null || user.ApproverAddedStatus == ApproverAddedStatus.Added)
            return;
        if (_replaced != null)
        {
            (_replaced.UserId, _replaced.Name, _replaced.Email, _replaced.Department) = (user.UserId, user.Name, user.Email, user.Department);
        }
        else
        {
            Request.Approvers.Add(new TemplateApproverModel { UserId = user.UserId, Name = user.Name, Email = user.Email, Department = user.Department });
            Request.RenumberApprovers();
        }
        await _navigationService.PopAsync();
    });

    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        // A missing "KeyApprover" leaves _replaced null, which makes a tap add rather than
        // replace.
        _replaced = parameters.GetValue<TemplateApproverModel>("KeyApprover");
        await base.InitializeAsync(parameters);
    }

    public override async Task LoadAsync()
    {
        var dto = await CallAsync(token => _templateService.GetApproverUser(new ApproverUserRequest(), token));
        // For example, hierarchies 2 then 1 are ordered to 1, 2. A user found in both keeps only
        // the entry from hierarchy 1, because First takes the earliest after ordering. Status is
        // Added for a current approver, otherwise NotReplaced when replacing and NotAdded when
        // adding.
        _users = (dto?.Result?.HierarchyList ?? new()).OrderBy(h => h.HierarchyNo).SelectMany(h => h.ApproverList ?? new())
            .GroupBy(a => a.UserId).Select(g => g.First())
            .Select(a => new TemplateApproverModel
            {
                UserId = a.UserId, Name = a.NameNm, Email = a.Email, Department = a.DivisionNm,
                ApproverAddedStatus = Request.Approvers.Any(x => x.UserId == a.UserId) ? ApproverAddedStatus.Added
                    : _replaced != null ? ApproverAddedStatus.NotReplaced : ApproverAddedStatus.NotAdded,
            }).ToList();
        ListDepartments.Clear();
        // The first entry has no department, which Filter treats as all departments.
        ListDepartments.Add(new TemplateDepartmentModel());
        // Users with no department add no entry, and each department name appears once.
        foreach (var department in _users.Select(u => u.Department).Where(d => !string.IsNullOrEmpty(d)).Distinct())
            ListDepartments.Add(new TemplateDepartmentModel { Department = department });
        StateListMessage = _users.Count == 0 ? AppResources.SettingApprover_NoUsers : null;
        Filter();
    }

    /// <summary>
    /// Shows the users of the chosen department whose name or e-mail holds the searched text.
    /// </summary>
    private void Filter()
    {
        // A null, empty or all-blank search matches every user once trimmed.
        var text = SearchUserName?.Trim();
        ListUsers.Clear();
        // Both tests are case-insensitive substring matches. A null name or e-mail simply fails
        // its own test.
        foreach (var user in _users.Where(u => string.IsNullOrEmpty(SelectedDepartment?.Department) || u.Department == SelectedDepartment.Department)
                     .Where(u => string.IsNullOrEmpty(text) || (u.Name?.Contains(text, StringComparison.OrdinalIgnoreCase) ?? false) || (u.Email?.Contains(text, StringComparison.OrdinalIgnoreCase) ?? false)))
            ListUsers.Add(user);
    }
}
