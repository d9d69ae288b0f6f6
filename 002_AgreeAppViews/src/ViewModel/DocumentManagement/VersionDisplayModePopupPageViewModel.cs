using AgreeApp.Logics.Configurations;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentManagement;

/// <summary>
/// 版表示モード: picks how the document list shows documents (ver1 envelopes, ver2 contracts),
/// keeps it in MemoryStorage and returns it to the list as "KeyVersionDisplayMode".
/// </summary>
public class VersionDisplayModePopupPageViewModel : PopupViewModelBase
{
    public bool IsVersion1 => MemoryStorage.Instance.DocumentVersionDisplayMode == VersionDisplayMode.Version1;

    public bool IsVersion2 => !IsVersion1;

    public DelegateCommand CloseCommand => new(async () => await CloseAsync(true));

    /// <summary>
    /// Parameter: VersionDisplayModeConfig.Version1 or Version2.
    /// </summary>
    public DelegateCommand<string> SelectModeCommand => new(async mode =>
    {
        var displayMode = mode == VersionDisplayModeConfig.Version2 ? VersionDisplayMode.Version2 : VersionDisplayMode.Version1;
        MemoryStorage.Instance.DocumentVersionDisplayMode = displayMode;
        MemoryStorage.Instance.AllDocsPageCurrentDisplayMode = mode;
        await GetOwnerPage().CreateNavigationService().PopAsync(new NavigationParameters { { "KeyVersionDisplayMode", displayMode } }, true);
    });
}
