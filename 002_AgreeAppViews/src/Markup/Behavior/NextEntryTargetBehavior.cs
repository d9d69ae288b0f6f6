/*
 * Moves focus to EntryTarget when the user presses Return in the attached Entry.
 */
namespace AgreeApp.Views.Markup.Behavior;

/// <summary>
/// 入力完了（Return）で次の入力欄にフォーカスを移すビヘイビア
/// </summary>
public class NextEntryTargetBehavior : Behavior<Entry>
{
    /// <summary>
    /// Bindable, so XAML can point it at another element by reference.
    /// </summary>
    public static readonly BindableProperty EntryTargetProperty =
        BindableProperty.Create(nameof(EntryTarget), typeof(VisualElement), typeof(NextEntryTargetBehavior), null);

    /// <summary>次にフォーカスする入力欄</summary>
    public VisualElement EntryTarget { get => (VisualElement)GetValue(EntryTargetProperty); set => SetValue(EntryTargetProperty, value); }

    protected override void OnAttachedTo(Entry entry)
    {
        base.OnAttachedTo(entry);
        // Completed fires when the user presses Return.
        entry.Completed += OnCompleted;
    }

    protected override void OnDetachingFrom(Entry entry)
    {
        entry.Completed -= OnCompleted;
        base.OnDetachingFrom(entry);
    }

    /// <summary>
    /// With no target set, Return only does what the Entry does by itself.
    /// </summary>
    private void OnCompleted(object sender, EventArgs e) => EntryTarget?.Focus();
}
