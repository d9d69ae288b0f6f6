/*
 * Gives list cells a highlight state. After the base renderer builds the native cell view, passes
 * the cell's HighlightBackgroundColor and transparent to SetDrawableStateList.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using AgreeAppMaui.Platforms.Android.Utils;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Handlers.Compatibility;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer;

public class CustomViewCellRenderer : ViewCellRenderer
{
    protected override global::Android.Views.View GetCellCore(Cell item, global::Android.Views.View convertView, ViewGroup parent, Context context)
    {
        global::Android.Views.View cell = base.GetCellCore(item, convertView, parent, context);

        // For a cell that is not a CustomViewCell, the cast gives null, and the next line then
        // throws.
        CustomViewCell customCell = item as CustomViewCell;

        cell.SetDrawableStateList(customCell.HighlightBackgroundColor.ToAndroid(), Color.Transparent);

        return cell;
    }
}
