/*
 * Checks that an input's Text has at least MinimumLength characters, trimming first if
 * DecorationFlags asks for it.
 */
namespace AgreeApp.Views.Markup.Behavior.Validators;

/// <summary>
/// 入力欄の文字数を検証するビヘイビア
/// </summary>
public class TextValidationBehavior : ValidationBehavior
{
    /// <summary>
    /// Defaults to 0, so any text passes unless a minimum is set.
    /// </summary>
    public static readonly BindableProperty MinimumLengthProperty =
        BindableProperty.Create(nameof(MinimumLength), typeof(int), typeof(TextValidationBehavior), 0);

    /// <summary>
    /// Defaults to None, so surrounding spaces count toward the length.
    /// </summary>
    public static readonly BindableProperty DecorationFlagsProperty =
        BindableProperty.Create(nameof(DecorationFlags), typeof(TextDecorationFlags), typeof(TextValidationBehavior), TextDecorationFlags.None);

    /// <summary>必要な最小文字数</summary>
    public int MinimumLength { get => (int)GetValue(MinimumLengthProperty); set => SetValue(MinimumLengthProperty, value); }

    /// <summary>検証前の文字の整え方</summary>
    public TextDecorationFlags DecorationFlags { get => (TextDecorationFlags)GetValue(DecorationFlagsProperty); set => SetValue(DecorationFlagsProperty, value); }

    /// <summary>
    /// The base class watches this property name and reads its value by reflection.
    /// </summary>
    protected override string ValuePropertyName => nameof(InputView.Text);

    protected override bool Validate(object value)
    {
        // A null or non-string value counts as empty, so any MinimumLength above 0 fails.
        var text = value as string ?? string.Empty;
        if (DecorationFlags.HasFlag(TextDecorationFlags.Trim))
            text = text.Trim();
        // Example: with Trim and MinimumLength 3, "  ab " trims to "ab", length 2, and fails.
        return text.Length >= MinimumLength;
    }
}
