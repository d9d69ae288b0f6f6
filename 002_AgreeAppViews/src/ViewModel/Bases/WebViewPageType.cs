namespace AgreeApp.Views.ViewModel.Bases;

/// <summary>
/// How ViewModelBase.OpenUrl shows an in-app web view: as a pushed page or as a popup.
/// </summary>
public enum WebViewPageType
{
    PageBase,
    PopupBase,
}
