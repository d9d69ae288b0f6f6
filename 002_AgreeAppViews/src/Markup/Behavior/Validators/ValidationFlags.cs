/*
 * Bit flags for when validation runs; None sets no timing.
 */
namespace AgreeApp.Views.Markup.Behavior.Validators;

/// <summary>
/// 検証するタイミング
/// </summary>
[Flags]
public enum ValidationFlags
{
    None = 0,
    /// <summary>値が変わるたびに検証する</summary>
    ValidateOnValueChanging = 1,
}
