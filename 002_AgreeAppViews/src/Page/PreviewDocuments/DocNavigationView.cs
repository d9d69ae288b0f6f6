/*
 * Builds a preview navigation bar in code: a "<" button, the document name and a ">" button in one
 * grid. Both buttons bind to ChangeDocumentCommand on the inherited BindingContext and differ only
 * in their string parameter, so the view model receives "-1" or "1". The name is bound to
 * DocumentName and cut at the tail when it is too long.
 */
using AgreeApp.Views.Markup.Extension;
using AppColors = AgreeApp.Views.Styles.Colors;

namespace AgreeApp.Views.Page.PreviewDocuments;

/// <summary>
/// Bar over the preview of an envelope: the name of the document shown, with the previous and
/// next documents (ChangeDocumentCommand "-1" / "1").
/// </summary>
public class DocNavigationView : ContentView
{
    public DocNavigationView()
    {
        // The parameter is the string "-1", not an int.
        var previous = new Button { Text = "<", CommandParameter = "-1", BackgroundColor = Colors.Transparent, TextColor = AppColors.TextColorBlue };
        previous.SetBinding(Button.CommandProperty, "ChangeDocumentCommand");
        var next = new Button { Text = ">", CommandParameter = "1", BackgroundColor = Colors.Transparent, TextColor = AppColors.TextColorBlue };
        next.SetBinding(Button.CommandProperty, "ChangeDocumentCommand");
        var name = new Label
        {
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            LineBreakMode = LineBreakMode.TailTruncation,
            TextColor = AppColors.TextColorDark,
            FontSize = DynamicSize.CalculateSize(14),
        };
        name.SetBinding(Label.TextProperty, "DocumentName");

        var grid = new Grid { BackgroundColor = AppColors.GridBackgroundGray };
        // Auto, Star, Auto: each button keeps its own width and the name takes what is left, so a
        // long name is truncated rather than pushing ">" off the bar.
        grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
        grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
        grid.Add(previous, 0);
        grid.Add(name, 1);
        grid.Add(next, 2);
        Content = grid;
    }

    /// <summary>
    /// Only clears IsVisible; the bindings stay, and setting IsVisible back to true shows the bar
    /// again.
    /// </summary>
    public void Hide() => IsVisible = false;
}
