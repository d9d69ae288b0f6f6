/*
 * Scales design sizes to the screen for XAML attributes. CalculateSize multiplies by one factor
 * computed once and cached for the whole process. ProvideValue parses one or more comma-separated
 * numbers, scales each, and builds the type that the target property expects.
 */
using System.Globalization;
using System.Reflection;

namespace AgreeApp.Views.Markup.Extension;

/// <summary>
/// デザイン上のサイズ（px）を画面幅に合わせて拡大・縮小するマークアップ拡張。
/// Value は "14" のような数値、または "20, 9, 20, 9" のようなカンマ区切りの数値。
/// </summary>
[ContentProperty(nameof(Value))]
public class DynamicSize : IMarkupExtension
{
    /// <summary>デザインの基準幅（スマートフォン / タブレット）</summary>
    private const double PhoneDesignWidth = 375d;
    /// <summary>
    /// The phone design width of 375 and this tablet width are the widths at which the scale is 1.
    /// </summary>
    private const double TabletDesignWidth = 768d;

    /// <summary>
    /// Cached after the first call and never recomputed, including a fallback of 1.
    /// </summary>
    private static double? _scale;

    public string Value { get; set; }

    /// <summary>
    /// デザイン上のサイズを画面サイズに合わせた値に変換する。画面情報が無いときは等倍。
    /// </summary>
    public static double CalculateSize(double size) => size * (_scale ??= GetScale());

    private static double GetScale()
    {
        try
        {
            var info = DeviceDisplay.Current.MainDisplayInfo;
            if (info.Width <= 0 || info.Height <= 0 || info.Density <= 0)
                return 1d;
            // The shorter side in device-independent units is used, so rotation does not change
            // the factor. For example, 1170 × 2532 pixels at density 3 on a phone gives 390 / 375
            // = 1.04, and a design size of 14 becomes 14.56.
            var width = Math.Min(info.Width, info.Height) / info.Density;
            var designWidth = DeviceInfo.Current.Idiom == DeviceIdiom.Tablet ? TabletDesignWidth : PhoneDesignWidth;
            return width / designWidth;
        }
        catch (Exception)
        {
            return 1d;
        }
    }

    public object ProvideValue(IServiceProvider serviceProvider)
    {
        // Numbers are parsed with the invariant culture, so "12.5" works in any locale; a null
        // Value is treated as "0".
        var sizes = (Value ?? "0").Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries)
            .Select(s => CalculateSize(double.Parse(s, CultureInfo.InvariantCulture))).ToArray();
        var target = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
        var type = GetTargetType(target?.TargetObject, target?.TargetProperty);

        if (type == typeof(GridLength))
            return new GridLength(sizes[0]);
        // Several values become a Thickness unless the target is a CornerRadius. Two values give a
        // horizontal and vertical Thickness; more give left, top, right and bottom.
        if (type == typeof(Thickness) || (sizes.Length > 1 && type != typeof(CornerRadius)))
            return sizes.Length switch
            {
                1 => new Thickness(sizes[0]),
                2 => new Thickness(sizes[0], sizes[1]),
                _ => new Thickness(sizes[0], sizes[1], sizes[2], sizes[3]),
            };
        if (type == typeof(CornerRadius))
            return sizes.Length == 1 ? new CornerRadius(sizes[0]) : new CornerRadius(sizes[0], sizes[1], sizes[2], sizes[3]);
        if (type == typeof(float))
            return (float)sizes[0];
        // Rounded with Math.Round's default to-even rule, so 14.5 becomes 14.
        if (type == typeof(int))
            return (int)Math.Round(sizes[0]);
        return sizes[0];
    }

    /// <summary>
    /// 設定先プロパティの型。スタイルの Setter では Setter.Property の型。
    /// </summary>
    private static Type GetTargetType(object targetObject, object targetProperty)
    {
        // For a style Setter the markup target is the Setter itself, so the type comes from the
        // property it sets.
        if (targetObject is Setter { Property: not null } setter)
            return setter.Property.ReturnType;
        return targetProperty switch
        {
            BindableProperty property => property.ReturnType,
            PropertyInfo property => property.PropertyType,
            _ => typeof(double),
        };
    }
}
