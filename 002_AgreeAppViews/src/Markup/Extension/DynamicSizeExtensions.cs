namespace AgreeApp.Views.Markup.Extension;

/// <summary>
/// Design sizes in layouts built in C#, scaled to the screen as DynamicSize scales them in XAML.
/// </summary>
public static class DynamicSizeExtensions
{
    public static double FromDevice(this int size) => DynamicSize.CalculateSize(size);

    public static double Height(this int size) => DynamicSize.CalculateSize(size);

    public static double Width(this int size) => DynamicSize.CalculateSize(size);

    public static double Font(this int size) => DynamicSize.CalculateSize(size);
}
