namespace AgreeApp.Logics.Enums;

/// <summary>
/// Numeric checkbox state, 0 and 1, as exchanged with the server.
/// </summary>
public enum CheckBoxState
{
    /// <summary>
    /// Unchecked
    /// </summary>
    UnChecked = 0,

    /// <summary>
    /// Checked
    /// </summary>
    Checked = 1
}
