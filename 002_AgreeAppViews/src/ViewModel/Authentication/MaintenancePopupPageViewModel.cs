/*
 * Fills the maintenance popup from the ServerReleaseDto passed under "ServerReleaseInfo". It
 * builds a period text from the release start and end times and picks the notice by UI language.
 * The close command only dismisses the popup.
 */
using System.Globalization;
using System.Threading.Tasks;
using AgreeApp.Logics.Service.Interfaces.FirebaseRemoteConfig;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Authentication;

/// <summary>
/// アプリのメンテナンス画面: the maintenance window ("ServerReleaseInfo", Tokyo time) and the
/// notice in the app's language.
/// </summary>
public class MaintenancePopupPageViewModel : PopupViewModelBase
{
    private string _textPeriod;
    public string TextPeriod
    {
        get => _textPeriod;
        set => SetProperty(ref _textPeriod, value);
    }

    private string _textComment;
    public string TextComment
    {
        get => _textComment;
        set => SetProperty(ref _textComment, value);
    }

    private DelegateCommand _closeCommand;
    /// <summary>
    /// Created on first read and cached, so the binding always gets the same command; it closes
    /// with animation.
    /// </summary>
    public DelegateCommand CloseCommand => _closeCommand ??= new DelegateCommand(async () => await CloseAsync(true));

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        // Without this parameter both texts stay null and the popup shows empty fields.
        if (parameters.TryGetValue<ServerReleaseDto>("ServerReleaseInfo", out var serverRelease))
        {
            // Both ends use the yyyy/MM/dd HH:mm pattern, so a window from 09:05 to 11:30 on one
            // day reads as that day's date with 09:05, then " ~ ", then the same date with 11:30.
            TextPeriod = $"{serverRelease.ReleaseDatetimeFrom:yyyy/MM/dd HH:mm} ~ {serverRelease.ReleaseDatetimeTo:yyyy/MM/dd HH:mm}";
            // Only a Japanese UI language gets Comment; every other language gets CommentEn.
            TextComment = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? serverRelease.Comment : serverRelease.CommentEn;
        }
        return base.InitializeAsync(parameters);
    }
}
