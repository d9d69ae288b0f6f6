/*
 * Builds, in code, the layout of one row in the document detail list: a grid of six columns and
 * five rows holding a hierarchy number, a stamp image, a name, an email, a date-and-status line
 * and a bottom separator. LoadDataTemplate creates every element, binds most of them by path to
 * the row's binding context, and returns the grid. Each fixed size or margin is passed as a string
 * through SetDynamicSize rather than assigned directly. SetDynamicSize rebuilds the service
 * provider a XAML loader would supply and lets the DynamicSize markup extension turn the string
 * into the stored value. The grid is created first because every later element passes it as a
 * parent.
 */
using AgreeApp.Views.Converters;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;

using Prism.Navigation;

using Colors = AgreeApp.Views.Styles.Colors;
using Fonts = AgreeApp.Views.Styles.Fonts;

namespace AgreeApp.Views.Page.DocumentDetail
{
    public partial class DocumentDetailPage : PageBase, INavigationAware
    {
        private sealed partial class DetailGridBuilder
        {
            /// <summary>
            /// Each call builds a fresh grid and fresh children, so no element is shared between
            /// rows.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var grid = new Grid();
                // The grid has no enclosing object here, so the chain handed to DynamicSize is the
                // grid followed only by parentValues.
                SetDynamicSize(grid, VisualElement.HeightRequestProperty, "84");
                grid.HorizontalOptions = LayoutOptions.Fill;
                grid.VerticalOptions = LayoutOptions.Fill;

                // グリッド部品の列と行の間の余白を指定する
                grid.RowSpacing = 0;
                grid.ColumnSpacing = 0;

                // グリッド行ごとの高さをセット
                foreach (var height in new[] { "12", "14", "4", "21" })
                {
                    var row = new RowDefinition();
                    // Rows 0 to 3 get sized heights of 12, 14, 4 and 21, with the grid passed as
                    // the row's parent in the chain.
                    SetDynamicSize(row, RowDefinition.HeightProperty, height, grid);
                    grid.RowDefinitions.Add(row);
                }
                // Row 4 takes the remaining height and holds the date line and the separator.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                // グリッド列ごとの幅をセット
                foreach (var width in new[] { "5", "13" })
                {
                    var column = new ColumnDefinition();
                    SetDynamicSize(column, ColumnDefinition.WidthProperty, width, grid);
                    grid.ColumnDefinitions.Add(column);
                }
                // Columns 2 to 4 split the leftover width in the ratio 0.16 : 0.104 : 0.64; star
                // widths are relative, so the sum of 0.904 need not be 1, and column 4 gets about
                // 71 percent.
                double[] _columns = { 0.16, 0.104, 0.64 };
                foreach (var width in _columns)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(width, GridUnitType.Star) });
                }
                // Column 5 brings the total to six columns, indices 0 to 5, which the separator's
                // span of 6 depends on.
                var lastColumn = new ColumnDefinition();
                SetDynamicSize(lastColumn, ColumnDefinition.WidthProperty, "18", grid);
                grid.ColumnDefinitions.Add(lastColumn);

                // 流れ番号
                var hierachyNo = new Label();
                // Spans rows 2 to 4 of column 2 and sits at the top of that span.
                Grid.SetRow(hierachyNo, 2);
                Grid.SetColumn(hierachyNo, 2);
                Grid.SetRowSpan(hierachyNo, 3);
                hierachyNo.HorizontalOptions = LayoutOptions.Center;
                hierachyNo.VerticalOptions = LayoutOptions.Start;
                SetDynamicSize(hierachyNo, Label.FontSizeProperty, "20", grid);
                hierachyNo.FontFamily = Fonts.JapanBold;
                SetDynamicSize(hierachyNo, View.MarginProperty, "2, 0, 0, 0", grid);
                hierachyNo.TextColor = Colors.TextColorDark;
                // A path binding with no source resolves against the row's BindingContext, so the
                // item must expose HierachyNo with exactly this spelling.
                hierachyNo.SetBinding(Label.TextProperty, new Binding("HierachyNo"));
                grid.Children.Add(hierachyNo);

                // 印影画像
                var stamp = new Image();
                // The stamp fills column 3, rows 3 and 4, with its width and height both sized
                // through DynamicSize.
                Grid.SetRow(stamp, 3);
                Grid.SetRowSpan(stamp, 2);
                Grid.SetColumn(stamp, 3);
                stamp.HorizontalOptions = LayoutOptions.Start;
                stamp.VerticalOptions = LayoutOptions.Start;
                SetDynamicSize(stamp, VisualElement.WidthRequestProperty, "21", grid);
                SetDynamicSize(stamp, VisualElement.HeightRequestProperty, "24", grid);
                SetDynamicSize(stamp, View.MarginProperty, "2, 0, 0, 0", grid);
                stamp.SetBinding(Image.SourceProperty, new Binding("IconStatus"));
                grid.Children.Add(stamp);

                // 承認者名
                var name = new Label();
                // The name covers rows 1 to 3 of column 4 and overlaps the email in row 3;
                // MaxLines 1 with TailTruncation keeps a long name on one line.
                Grid.SetRow(name, 1);
                Grid.SetColumn(name, 4);
                Grid.SetRowSpan(name, 3);
                name.HorizontalOptions = LayoutOptions.Start;
                name.VerticalOptions = LayoutOptions.Fill;
                name.VerticalTextAlignment = TextAlignment.Start;
                name.MaxLines = 1;
                name.LineBreakMode = LineBreakMode.TailTruncation;
                SetDynamicSize(name, Label.FontSizeProperty, "14", grid);
                name.FontFamily = Fonts.JapanBold;
                name.TextColor = Colors.TextColorDark;
                name.SetBinding(Label.TextProperty, new Binding("Name"));
                grid.Children.Add(name);

                // メールアドレス
                var email = new Label();
                Grid.SetRow(email, 3);
                Grid.SetColumn(email, 4);
                email.HorizontalOptions = LayoutOptions.Start;
                email.VerticalOptions = LayoutOptions.Start;
                email.MaxLines = 1;
                email.LineBreakMode = LineBreakMode.TailTruncation;
                SetDynamicSize(email, Label.FontSizeProperty, "11", grid);
                email.FontAttributes = FontAttributes.None;
                SetDynamicSize(email, View.MarginProperty, "2, 5, 0, 0", grid);
                email.TextColor = Colors.TextColorDark;
                // What appears for a null or empty Email is decided by
                // StringIsNullOrEmptyDisplayConverter, not by this label.
                email.SetBinding(Label.TextProperty, new Binding("Email", converter: StringIsNullOrEmptyDisplayConverter.Instance));
                grid.Children.Add(email);

                // 承認日時
                var lastUpdateTime = new Label();
                Grid.SetRow(lastUpdateTime, 4);
                Grid.SetColumn(lastUpdateTime, 4);
                lastUpdateTime.HorizontalOptions = LayoutOptions.Start;
                lastUpdateTime.VerticalOptions = LayoutOptions.Start;
                SetDynamicSize(lastUpdateTime, Label.FontSizeProperty, "11", grid);
                SetDynamicSize(lastUpdateTime, View.MarginProperty, "2, 5, 0, 0", grid);
                lastUpdateTime.TextColor = Colors.TextColorDark;
                lastUpdateTime.FontAttributes = FontAttributes.None;

                // Two spans make up one text run, so the date and the status share a single label.
                var formattedText = new FormattedString();
                var dateSpan = new Span();
                // The chain is span, formatted string, label, grid, nearest enclosing object
                // first.
                SetDynamicSize(dateSpan, Span.FontSizeProperty, "11", formattedText, lastUpdateTime, grid);
                dateSpan.FontAttributes = FontAttributes.None;
                dateSpan.TextColor = Colors.TextColorDark;
                dateSpan.FontFamily = Fonts.JapanRegular;
                // The converter receives two values in this order: the item's ApprovedDateDisplay,
                // then FormatTime read from DateTimeFormatConverter.Instance rather than from the
                // item; the parameter is the string "true", not a boolean.
                dateSpan.SetBinding(Span.TextProperty, new MultiBinding
                {
                    Converter = SignedDateToStringConverter.Instance,
                    ConverterParameter = "true",
                    Bindings =
                    {
                        new Binding("ApprovedDateDisplay"),
                        new Binding("FormatTime", source: DateTimeFormatConverter.Instance)
                    }
                });
                formattedText.Spans.Add(dateSpan);

                var statusSpan = new Span();
                // Unlike the date span, this span sets no font, size or color of its own.
                statusSpan.SetBinding(Span.TextProperty, new Binding("ApprovalStatus", converter: ApprovalStatusToStringConverter.Instance));
                formattedText.Spans.Add(statusSpan);

                // FormattedText is assigned only after both spans are added.
                lastUpdateTime.FormattedText = formattedText;
                grid.Children.Add(lastUpdateTime);

                // 区切り線
                var lineSeparator = new ContentView();
                // The separator lies in row 4 across all six columns, anchored to the bottom with
                // a 1-unit height, and is added last so it draws above earlier children.
                Grid.SetRow(lineSeparator, 4);
                Grid.SetColumn(lineSeparator, 0);
                Grid.SetColumnSpan(lineSeparator, 6);
                lineSeparator.HeightRequest = 1;
                lineSeparator.HorizontalOptions = LayoutOptions.Fill;
                lineSeparator.VerticalOptions = LayoutOptions.End;
                SetDynamicSize(lineSeparator, View.MarginProperty, "20, 0, 20, 0", grid);
                // IsVisibleLineSeparator on each item shows or hides the line for that row.
                lineSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleLineSeparator"));
                lineSeparator.BackgroundColor = Colors.LineColorGray;
                grid.Children.Add(lineSeparator);

                return grid;
            }

            /// <summary>
            /// value is a size such as "84" or a margin such as "2, 0, 0, 0"; parents lists the
            /// objects enclosing target, nearest first.
            /// </summary>
            private void SetDynamicSize(BindableObject target, BindableProperty property, string value, params object[] parents)
            {
                // For the date span with three parents and n entries in parentValues, the array
                // holds 3 + n + 1 items: the span at index 0, its parents at 1 to 3 and
                // parentValues from index 4.
                var targetAndParents = new object[parents.Length + parentValues.Length + 1];
                targetAndParents[0] = target;
                parents.CopyTo(targetAndParents, 1);
                parentValues.CopyTo(targetAndParents, parents.Length + 1);

                // The provider is registered under both IProvideValueTarget and IReferenceProvider
                // so DynamicSize finds the same object chain through either lookup.
                var valueTarget = new SimpleValueTargetProvider(targetAndParents, property, new INameScope[0], false);
                var serviceProvider = new XamlServiceProvider();
                serviceProvider.Add(typeof(IProvideValueTarget), valueTarget);
                serviceProvider.Add(typeof(IReferenceProvider), valueTarget);

                var size = new DynamicSize { Value = value };
                // ProvideValue's result is stored directly with SetValue, so it must be a value
                // the property accepts, such as a Thickness for a margin or a GridLength for a row
                // height.
                target.SetValue(property, ((IMarkupExtension)size).ProvideValue(serviceProvider));
            }
        }
    }
}
