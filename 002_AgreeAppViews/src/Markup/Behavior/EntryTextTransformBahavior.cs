/*
 * Rewrites an Entry's text in upper or lower case as it changes, depending on Transform.
 */
namespace AgreeApp.Views.Markup.Behavior;

/// <summary>
/// 入力された文字を大文字または小文字に変換するビヘイビア
/// </summary>
public class EntryTextTransformBahavior : Behavior<Entry>
{
    /// <summary>変換方法</summary>
    public TextTransform Transform { get; set; }

    protected override void OnAttachedTo(Entry entry)
    {
        base.OnAttachedTo(entry);
        // Every edit, typed or set from code, passes through OnTextChanged.
        entry.TextChanged += OnTextChanged;
    }

    protected override void OnDetachingFrom(Entry entry)
    {
        entry.TextChanged -= OnTextChanged;
        base.OnDetachingFrom(entry);
    }

    private void OnTextChanged(object sender, TextChangedEventArgs e)
    {
        // Invariant casing keeps the result independent of the device language. Any other
        // Transform value leaves the text as it is.
        var text = Transform switch
        {
            TextTransform.Uppercase => e.NewTextValue?.ToUpperInvariant(),
            TextTransform.Lowercase => e.NewTextValue?.ToLowerInvariant(),
            _ => e.NewTextValue,
        };
        // Setting Text raises TextChanged again. On that second pass the text is already
        // converted, so this guard stops the loop.
        if (text != e.NewTextValue)
            ((Entry)sender).Text = text;
    }
}
