/*
 * Maps a document state to its display colour from the app's style colours, for one-way bindings.
 */
using System.Globalization;
using AgreeApp.Logics.Enums;
using StyleColors = AgreeApp.Views.Styles.Colors;

namespace AgreeApp.Views.Converters;

/// <summary>
/// 書類の状態を表示色にするコンバーター
/// </summary>
public class DocumentStateToColorConverter : IValueConverter
{
    /// <summary>
    /// A shared, stateless instance for static XAML use.
    /// </summary>
    public static DocumentStateToColorConverter Instance { get; } = new();

    /// <summary>
    /// Any other state, or a value that is not a state, yields Transparent, so the bound colour is
    /// never null.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value switch
    {
        DocumentState.CorrespondenceRequired => StyleColors.ButtonBackgroundRed,
        DocumentState.Requesting => StyleColors.PrimaryColor,
        DocumentState.Completed => StyleColors.ButtonBackgroundGray,
        DocumentState.Suspended => StyleColors.TextColorPlaceholder,
        _ => Microsoft.Maui.Graphics.Colors.Transparent,
    };

    /// <summary>
    /// Throws, so use this converter only in one-way bindings.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
