namespace AgreeApp.Views.ViewModel.Bases;

/// <summary>
/// Marks a view model that opens the camera or photo picker; on Android its busy state is reset
/// when the app returns to the foreground while the picker is still running.
/// </summary>
public interface IMediaForeground
{
}
