/*
 * Base for validators attached to a view. On attach it subscribes to the view's PropertyChanged.
 * When the property named by ValuePropertyName changes, and ValidateOnValueChanging is set,
 * UpdateIsValid reads the value by reflection. It passes the value to the subclass's Validate,
 * stores the outcome in IsValid and moves the view to the "Valid" or "Invalid" visual state.
 * Detaching unsubscribes and clears the stored view.
 */
namespace AgreeApp.Views.Markup.Behavior.Validators;

/// <summary>
/// 入力値を検証し、結果を IsValid と表示状態（"Valid" / "Invalid"）に反映するビヘイビアの基底
/// </summary>
public abstract class ValidationBehavior : Behavior<VisualElement>
{
    /// <summary>
    /// By default the value is checked on every change.
    /// </summary>
    public static readonly BindableProperty FlagsProperty =
        BindableProperty.Create(nameof(Flags), typeof(ValidationFlags), typeof(ValidationBehavior), ValidationFlags.ValidateOnValueChanging);

    /// <summary>
    /// OneWayToSource pushes the result out to the bound view-model property. The default of true
    /// means a field counts as valid before its first check.
    /// </summary>
    public static readonly BindableProperty IsValidProperty =
        BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(ValidationBehavior), true, BindingMode.OneWayToSource);

    /// <summary>検証するタイミング</summary>
    public ValidationFlags Flags { get => (ValidationFlags)GetValue(FlagsProperty); set => SetValue(FlagsProperty, value); }

    /// <summary>最後の検証結果</summary>
    public bool IsValid { get => (bool)GetValue(IsValidProperty); set => SetValue(IsValidProperty, value); }

    /// <summary>
    /// Held only between attach and detach so that UpdateIsValid can read the value; it is null
    /// afterwards.
    /// </summary>
    private VisualElement _view;

    protected override void OnAttachedTo(VisualElement bindable)
    {
        base.OnAttachedTo(bindable);
        _view = bindable;
        // Shown code has no other call to UpdateIsValid, so IsValid keeps its default until the
        // watched property first changes.
        bindable.PropertyChanged += OnViewPropertyChanged;
    }

    protected override void OnDetachingFrom(VisualElement bindable)
    {
        bindable.PropertyChanged -= OnViewPropertyChanged;
        // Clearing the reference after unsubscribing releases the view once the behavior is
        // removed.
        _view = null;
        base.OnDetachingFrom(bindable);
    }

    /// <summary>検証する値のプロパティ名</summary>
    protected abstract string ValuePropertyName { get; }

    /// <summary>値が正しいか</summary>
    protected abstract bool Validate(object value);

    private void OnViewPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Changes to other properties are ignored, so unrelated layout updates do not trigger
        // validation.
        if (e.PropertyName == ValuePropertyName && Flags.HasFlag(ValidationFlags.ValidateOnValueChanging))
            UpdateIsValid();
    }

    private void UpdateIsValid()
    {
        // The property is looked up on the runtime type. If no public property has that name,
        // Validate receives null.
        IsValid = Validate(_view.GetType().GetProperty(ValuePropertyName)?.GetValue(_view));
        // This takes effect only if the view's VisualStateGroups define the states "Valid" and
        // "Invalid".
        VisualStateManager.GoToState(_view, IsValid ? "Valid" : "Invalid");
    }
}
