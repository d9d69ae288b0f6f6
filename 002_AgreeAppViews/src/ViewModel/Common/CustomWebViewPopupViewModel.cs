/*
 * Feeds a popup web view from the navigation parameters: a title, and either a URL source built
 * from "UrlWeb" or a ready HTML source taken from "HtmlSource". Closing pops the popup with
 * animation.
 */
using System.Threading.Tasks;
using AgreeApp.Views.ViewModel.Bases;
using Microsoft.Maui.Controls;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Common;

/// <summary>
/// The in-app browser as a popup: "UrlWeb", or "HtmlSource" when no address is given, under "TitleWeb".
/// </summary>
public class CustomWebViewPopupViewModel : PopupViewModelBase
{
    private string _titleWeb;
    private WebViewSource _source;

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

    /// <summary>
    /// A new command is built each time the property is read.
    /// </summary>
    public DelegateCommand CloseCommand => new(async () => await CloseAsync(true));

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        TitleWeb = parameters.GetValue<string>("TitleWeb");
        // Only the presence of the "UrlWeb" key decides the source, even when its value is null or
        // empty; without that key the source is whatever "HtmlSource" holds.
        Source = parameters.ContainsKey("UrlWeb") ? new UrlWebViewSource { Url = parameters.GetValue<string>("UrlWeb") } : parameters.GetValue<HtmlWebViewSource>("HtmlSource");
        return base.InitializeAsync(parameters);
    }
}
