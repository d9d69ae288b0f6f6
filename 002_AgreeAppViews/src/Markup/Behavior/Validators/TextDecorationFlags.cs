namespace AgreeApp.Views.Markup.Behavior.Validators;

/// <summary>
/// 検証前の文字の整え方
/// </summary>
[Flags]
public enum TextDecorationFlags
{
    None = 0,
    /// <summary>前後の空白を除く</summary>
    Trim = 1,
}
