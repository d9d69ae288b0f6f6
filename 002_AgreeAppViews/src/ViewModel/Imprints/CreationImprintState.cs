namespace AgreeApp.Views.ViewModel.Imprints;

/// <summary>
/// Where the text imprint creation was opened from ("KeyCreationImprintState").
/// </summary>
public enum CreationImprintState
{
    Normal,
}
