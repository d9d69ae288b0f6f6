/*
 * Backs a popup that reports the result of a driver license check. OnNavigatedTo reads which
 * result key the caller passed. It either fills the title, button text and icon for success, or
 * shows the failed-all state and remembers whether a reload was requested. CloseCommand pops the
 * popup and hands the success key back to the previous page when that was the entry key.
 * BackToDocumentListCommand closes the popup, then returns to the root page with the failed-all
 * key and any reload flag, so the root page's OnNavigatedTo can react.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Prism.Navigation;
using Prism.Commands;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Views.ViewModel.PreviewDocuments;

public class DriverLicenseVerificationCompletedPopupPageViewModel : PopupViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly INavigationInternalService _navigationInternalService;

    // 運転免許証検査結果のカードアイコン
    private const string _succeedIcon = "completed";

    // 検査終了後の戻り先画面の再取得を行うかどうか
    private bool _isReloadData = false;

    // 全任意書類取得NGかどうか
    private bool _visibleFailedAll = false;
    public bool VisibleFailedAll
    {
        get => _visibleFailedAll;
        set => this.SetProperty(ref _visibleFailedAll, value);
    }

    // 運転免許証検査結果タイトル
    private string _driverLicenseCheckResultTitle;
    public string DriverLicenseCheckResultTitle
    {
        get => _driverLicenseCheckResultTitle;
        set => SetProperty(ref _driverLicenseCheckResultTitle, value);
    }

    // ボタン文言
    private string _driverLicenseCheckResultButtonText;
    public string DriverLicenseCheckResultButtonText
    {
        get => _driverLicenseCheckResultButtonText;
        set => SetProperty(ref _driverLicenseCheckResultButtonText, value);
    }

    // アイコン
    private ImageSource _driverLicenseCheckResultIcon;
    public ImageSource DriverLicenseCheckResutlIcon
    {
        get => _driverLicenseCheckResultIcon;
        set => SetProperty(ref _driverLicenseCheckResultIcon, value);
    }

    // 画面遷移元を区別するためのキー
    private string _navigatedToKey;

    public DriverLicenseVerificationCompletedPopupPageViewModel(
        INavigationService navigationService, 
        INavigationInternalService navigationInternalService)
    {
        _navigationService = navigationService;
        _navigationInternalService = navigationInternalService;
    }

    /// <summary>
    /// ポップアップを閉じる
    /// </summary>
    /// <param name="animated"></param>
    /// <returns></returns>
    public async override Task CloseAsync(bool animated)
    {
        await _navigationService.PopAsync(null, animated);
    }

    private DelegateCommand _closeCommand;
    public DelegateCommand CloseCommand =>
        _closeCommand ?? (_closeCommand = new DelegateCommand(async () =>
        {
            // The busy flag stops repeated taps from starting a second pop while the first is
            // still being awaited.
            if (IsBusy) return;
            IsBusy = true;

            var parameters = new NavigationParameters();
            // The success key is passed back only when the popup was opened with it, so the
            // previous page can tell a successful check from a plain close.
            if (_navigatedToKey.Equals("KeyDriverLicenseSucceed"))
            {
                parameters.Add("KeyDriverLicenseSucceed", true);
            }
            await _navigationService.PopAsync(parameters, true);

            IsBusy = false;
        }));

    private DelegateCommand _backToDocumentListCommand;
    public DelegateCommand BackToDocumentListCommand =>
        _backToDocumentListCommand ?? (_backToDocumentListCommand = new DelegateCommand(async () =>
        {
            if (IsBusy) return;
            IsBusy = true;

            // The popup is closed first, so the root navigation runs from the page beneath it.
            await CloseAsync(true);
            await BackToRootInvokeOnNavigatedToAsync();

            IsBusy = false;
        }));

    public override void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);

        // 画面遷移元からの受取
        if (parameters.ContainsKey("KeyDriverLicenseSucceed"))
        {
            _navigatedToKey = "KeyDriverLicenseSucceed";
            // The string becomes an image source through ImageSource's implicit conversion from a
            // string.
            DriverLicenseCheckResutlIcon = _succeedIcon;
            DriverLicenseCheckResultTitle = AppResources.DriverLicenseVerificationPopupPage_SucceedTitle;
            DriverLicenseCheckResultButtonText = AppResources.DriverLicenseVerificationPopupPage_ButtonBackToSignScreen;

        }
        if (parameters.ContainsKey("KeyDriverLicenseFailedAll"))
        {
            _navigatedToKey = "KeyDriverLicenseFailedAll";
            VisibleFailedAll = true;
            if (parameters.ContainsKey("KeyReloadDataDriverLicenseFailedAll"))
            {
                _isReloadData = true;
            }
        }
    }

    /// <summary>
    /// 引数を生成して、ルート画面へ戻り現在画面のOnNavigatedToの呼び出しを行います。
    /// </summary>
    /// <returns></returns>
    private async Task BackToRootInvokeOnNavigatedToAsync()
    {
        NavigationParameters navigationParameters = new NavigationParameters();
        // The failed-all key is always sent. The reload key is added only when it came in on
        // entry, so the root page is told to reload only when the caller asked for it.
        navigationParameters.Add("KeyDriverLicenseFailedAll", true);
        if (_isReloadData)
        {
            navigationParameters.Add("KeyReloadDataDriverLicenseFailedAll", true);
        }
        await _navigationInternalService.GoBackToRootInvokeCurrentPageOnNavigatedToAsync(navigationParameters, false);
    }

}
