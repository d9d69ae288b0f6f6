/*
 * Feeds a full-page web view from the navigation parameters: a title, a source and, optionally,
 * the kind of centre toolbar. Back goes through the injected navigation service.
 * SecureWebViewPageViewModel reuses this class unchanged.
 */
using System.Threading.Tasks;
using AgreeApp.Views.ViewModel.Bases;
using Microsoft.Maui.Controls;
using Prism.Commands;
using Prism.Navigation;
using CenterToolBarType = AgreeApp.Views.Markup.Control.GroupElements.ToolBarType.CenterToolBarType;

namespace AgreeApp.Views.ViewModel.Common;

/// <summary>
/// In-app browser. Shows "UrlWeb", or "HtmlSource" when no address is given, under the title
/// "TitleWeb"; "ToolBarType" puts a logo in the bar instead of the title.
/// </summary>
public class WebViewPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private string _titleWeb;
    private WebViewSource _source;
    /// <summary>
    /// Defaults to Title, so the bar shows TitleWeb unless the caller passes "ToolBarType".
    /// </summary>
    private CenterToolBarType _toolBarType = CenterToolBarType.Title;

    public WebViewPageViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    public string TitleWeb
    {
        get => _titleWeb;
        set => SetProperty(ref _titleWeb, value);
    }

    public WebViewSource Source
    {
        get => _source;
        set => SetProperty(ref _source, value);
    }

    public CenterToolBarType ToolBarType
    {
        get => _toolBarType;
        set => SetProperty(ref _toolBarType, value);
    }

    /// <summary>
    /// A new command is built on each read; it only goes back.
    /// </summary>
    public DelegateCommand GoBackCommand => new(async () => await _navigationService.GoBackAsync());

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        TitleWeb = parameters.GetValue<string>("TitleWeb");
        // The presence of the "UrlWeb" key decides the source; without it the HTML source passed
        // under "HtmlSource" is shown.
        Source = parameters.ContainsKey("UrlWeb") ? new UrlWebViewSource { Url = parameters.GetValue<string>("UrlWeb") } : parameters.GetValue<HtmlWebViewSource>("HtmlSource");
        // Checked with ContainsKey so a missing key keeps the Title default instead of replacing
        // it.
        if (parameters.ContainsKey("ToolBarType"))
            ToolBarType = parameters.GetValue<CenterToolBarType>("ToolBarType");
        return base.InitializeAsync(parameters);
    }
}
