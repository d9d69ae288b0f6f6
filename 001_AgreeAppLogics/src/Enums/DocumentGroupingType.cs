namespace AgreeApp.Logics.Enums;

/// <summary>
/// Selects whether lists are grouped by document or by envelope.
/// </summary>
public enum DocumentGroupingType
{
    /// <summary>
    /// Document
    /// </summary>
    Document = 0,
    /// <summary>
    /// Envelope
    /// </summary>
    Envelope = 1
}
