namespace AgreeApp.LogicsRefitInternalGenerated;

/// <summary>
/// The Preserve attribute that the checked-in Generated.cs applies to its classes.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
internal sealed class PreserveAttribute : Attribute
{
    public bool AllMembers { get; set; }

    public bool Conditional { get; set; }
}
