namespace AgreeApp.Views.ViewModel.Settings;

/// <summary>
/// One choice of a setting picker: the stored value and the text shown for it.
/// </summary>
public record SettingOption<T>(T Value, string Display);
