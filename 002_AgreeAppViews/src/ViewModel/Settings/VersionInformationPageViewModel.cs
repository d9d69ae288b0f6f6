using System;
using System.IO;
using System.Linq;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Settings;

/// <summary>
/// バージョン情報: the app's version, when it was installed or last updated, and the licences of
/// the libraries it is built on.
/// </summary>
public class VersionInformationPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;

    public VersionInformationPageViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    public string VersionInfo => AppInfo.Current.VersionString;

    public DateTime LastUpdate => File.GetLastWriteTime(GetType().Assembly.Location);

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await _navigationService.GoBackAsync());

    private DelegateCommand _licenseInfomationCommand;
    /// <summary>
    /// Lists the outside libraries this assembly references, with their versions, in the web view.
    /// </summary>
    public DelegateCommand LicenseInfomationCommand => _licenseInfomationCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy)
            return;

        IsBusy = true;
        var libraries = GetType().Assembly.GetReferencedAssemblies()
            .Where(a => !a.Name.StartsWith("System") && !a.Name.StartsWith("AgreeApp") && a.Name != "netstandard")
            .Select(a => $"<li>{a.Name} {a.Version}</li>");
        await OpenUrl(_navigationService, null, new HtmlWebViewSource { Html = $"<ul>{string.Concat(libraries)}</ul>" }, true, AppResources.License);
        IsBusy = false;
    });
}
