namespace AgreeApp.Views.ViewModel.Bases;

/// <summary>
/// Outcome of ViewModelBase.ProcessErrorAsync.
/// </summary>
public enum ProcessResult
{
    NothingHappen,
    DialogShown,
    LoggedOut,
}
