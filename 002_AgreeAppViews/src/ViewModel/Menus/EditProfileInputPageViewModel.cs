/*
 * Edits one profile text, the name or the division, chosen by which key the caller passed in, and
 * sends the edited text back under that same key when Done is tapped.
 */
using System.Threading.Tasks;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Menus;

/// <summary>
/// プロフィール編集入力: edits the value that came in "EditProfileInputName" or
/// "EditProfileInputDivision" and hands it back under the same key.
/// </summary>
public class EditProfileInputPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    /// <summary>
    /// Set in InitializeAsync. It picks both the title and the key the value is returned under.
    /// </summary>
    private string _key;

    public EditProfileInputPageViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    private string _value;
    public string Value { get => _value; set => SetProperty(ref _value, value); }

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await _navigationService.GoBackAsync());

    private DelegateCommand _doneCommand;
    public DelegateCommand DoneCommand => _doneCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy)
            return;

        IsBusy = true;
        // Because the value goes back under the key it arrived with, the caller can tell which
        // field was edited. The IsBusy guard stops a double tap from popping twice.
        await _navigationService.PopAsync(new NavigationParameters { { _key, Value } });
        IsBusy = false;
    });

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        // Any parameters without the name key are treated as the division, even when the division
        // key is absent too, and in that case Value comes back as null.
        _key = parameters.ContainsKey("EditProfileInputName") ? "EditProfileInputName" : "EditProfileInputDivision";
        Title = _key == "EditProfileInputName" ? AppResources.Name : AppResources.Belong;
        Value = parameters.GetValue<string>(_key);
        return base.InitializeAsync(parameters);
    }
}
