/*
 * Turns a workflow apply status into its localized label for one-way bindings.
 */
using System.Globalization;
using AgreeApp.Logics.Enums;

namespace AgreeApp.Views.Converters;

/// <summary>
/// ワークフローの承認状態を文言にするコンバーター
/// </summary>
public class ApprovalStatusToStringConverter : IValueConverter
{
    /// <summary>
    /// A shared, stateless instance that XAML can reference statically.
    /// </summary>
    public static ApprovalStatusToStringConverter Instance { get; } = new();

    /// <summary>
    /// Statuses not listed here, and values that are not statuses, are returned unchanged.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value switch
    {
        WorkflowApplyStatus.Approved => AppResources.ApprovalStatus_Approved,
        WorkflowApplyStatus.ApprovalRequired => AppResources.ApprovalStatus_ApprovalRequired,
        WorkflowApplyStatus.Rejected => AppResources.ApprovalStatus_Rejected,
        _ => value,
    };

    /// <summary>
    /// Throws, so use this converter only in one-way bindings.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
