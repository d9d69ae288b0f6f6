/*
 * Loads the news list once, when the page initializes, and copies each item of the service's reply
 * into a NoticeModel in the observable Notices collection, with IsEmpty set when nothing came
 * back. Selecting an item first has the service mark it read, then clears its flag and reports
 * whether any item is still unread, so the menu's mark follows. After that the item's content is
 * opened. The cancellation source made during initialization is cancelled in Destroy, which stops
 * a load still running when the page goes away.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.Service.Interfaces.Notifications;
using AgreeApp.Views.Model.Notices;
using AgreeApp.Views.ViewModel.Bases;
using Microsoft.Maui.Controls;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Notifications;

/// <summary>
/// お知らせ: the news list. Opening one marks it read, updates the menu's unread mark and shows
/// its page in the in-app web view.
/// </summary>
public class NotificationsPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly INotificationsService _notificationsService;
    /// <summary>
    /// Created in InitializeAsync and cancelled in Destroy; the ?. there covers a page destroyed
    /// before it was initialized.
    /// </summary>
    private CancellationTokenSource _cts;
    private bool _isEmpty;

    public NotificationsPageViewModel(INavigationService navigationService, INotificationsService notificationsService)
    {
        _navigationService = navigationService;
        _notificationsService = notificationsService;
    }

    public ObservableCollection<NoticeModel> Notices { get; } = new();

    public bool IsEmpty
    {
        get => _isEmpty;
        set => SetProperty(ref _isEmpty, value);
    }

    public DelegateCommand GoBackCommand => new(async () => await _navigationService.GoBackAsync());

    public DelegateCommand<NoticeModel> SelectNoticeCommand => new(async notice =>
    {
        // IsBusy stops a second tap from opening another page while the first item is still being
        // marked or opened.
        if (notice == null || IsBusy)
            return;
        IsBusy = true;
        if (notice.IsUnread)
        {
            await _notificationsService.UpdateReadNotifications(notice.Id);
            notice.IsUnread = false;
            // Checked after the flag is cleared, so the item just read no longer counts: with it
            // and two others unread, true is sent; with it alone, false.
            _notificationsService.RequestUpdateUIHasUnreadNotification(Notices.Any(item => item.IsUnread));
        }
        // The news item's content is either the address of its page or the page itself.
        var isAddress = Uri.TryCreate(notice.Url, UriKind.Absolute, out _);
        // A string that parses as an absolute URI goes in as the address and the source is null;
        // anything else goes in as the HTML of an HtmlWebViewSource and the address is null.
        await OpenUrl(_navigationService, isAddress ? notice.Url : null, isAddress ? null : new HtmlWebViewSource { Html = notice.Url }, true, notice.Title);
        IsBusy = false;
    });

    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        await base.InitializeAsync(parameters);
        _cts = new CancellationTokenSource();
        ShowBusyCursor();
        var dto = await _notificationsService.GetNotificationsAndRequestUpdateUiHasUnreadNotification(_cts);
        HideBusyCursor();
        // A reply with no Response or no List adds nothing, which leaves IsEmpty true.
        foreach (var item in dto.Response?.List ?? new())
        {
            Notices.Add(new NoticeModel { Id = item.Id, Title = item.Title, Url = item.Content, PostDateTime = item.StartAt, IsUnread = item.IsUnread });
        }
        IsEmpty = Notices.Count == 0;
    }

    public override void Destroy()
    {
        _cts?.Cancel();
        base.Destroy();
    }
}
