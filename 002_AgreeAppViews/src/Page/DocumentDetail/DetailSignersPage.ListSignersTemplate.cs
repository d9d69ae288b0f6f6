using AgreeApp.Views.Converters;

namespace AgreeApp.Views.Page.DocumentDetail
{
    public partial class DetailSignersPage : global::AgreeApp.Views.Page.Bases.PageBase
    {
        /// <summary>
        /// One signer row (the layout of DetailSignersPage.xaml): colour bar, order, status icon,
        /// name, e-mail and signed date with status.
        /// </summary>
        private sealed class ListSignersTemplateBuilder
        {
            internal object[] parentValues;
            internal DetailSignersPage root;

            /// <summary>
            /// Returns a new grid on every call, so each signer row gets its own controls.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var grid = new Grid { HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill, RowSpacing = 0, ColumnSpacing = 0 };
                SetDynamicSize(grid, HeightRequestProperty, "84");
                // Rows 0 to 3 have the fixed heights 12, 14, 4 and 21. The star row 4 takes what
                // is left of the row height.
                foreach (var height in new[] { "12", "14", "4", "21" })
                    grid.RowDefinitions.Add(CreateRow(height));
                grid.RowDefinitions.Add(new RowDefinition(GridLength.Star));
                // Columns 0, 1 and 5 are fixed. Columns 2 to 4 share the rest by star weight.
                grid.ColumnDefinitions.Add(CreateColumn("5"));
                grid.ColumnDefinitions.Add(CreateColumn("13"));
                // The star weights sum to 0.904. Column 2 gets 0.16/0.904 ≈ 18% of the free width,
                // column 3 ≈ 12% and column 4 ≈ 71%.
                foreach (var width in new[] { 0.16, 0.104, 0.64 })
                    grid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(width, GridUnitType.Star)));
                grid.ColumnDefinitions.Add(CreateColumn("18"));

                // Column 0 across all five rows, so the bar runs the full height of the row.
                var colour = Add(grid, new BoxView { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Fill }, 0, 0, 5);
                colour.SetBinding(BoxView.ColorProperty, "CorrespondentSignerColor");
                SetDynamicSize(colour, HeightRequestProperty, "80");

                // The order number sits in rows 2 to 4 of column 2.
                var order = Add(grid, new Label { FontFamily = Styles.Fonts.JapanBold, TextColor = Styles.Colors.TextColorDark, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Start }, 2, 2, 3);
                order.SetBinding(Label.TextProperty, "OrderNo");
                SetDynamicSize(order, Label.FontSizeProperty, "20");
                SetDynamicSize(order, View.MarginProperty, "2, 0, 0, 0");

                // The status icon sits in rows 3 and 4 of column 3.
                var icon = Add(grid, new Image { HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Start }, 3, 3, 2);
                icon.SetBinding(Image.SourceProperty, "IconStatus");
                SetDynamicSize(icon, WidthRequestProperty, "21");
                SetDynamicSize(icon, HeightRequestProperty, "24");
                SetDynamicSize(icon, View.MarginProperty, "2, 0, 0, 0");

                // The name sits in rows 1 to 3 of column 4. Its text is pinned to the top and cut
                // to one line.
                var name = Add(grid, new Label { FontFamily = Styles.Fonts.JapanBold, TextColor = Styles.Colors.TextColorDark, HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Fill, VerticalTextAlignment = TextAlignment.Start, MaxLines = 1, LineBreakMode = LineBreakMode.TailTruncation }, 1, 4, 3);
                name.SetBinding(Label.TextProperty, "Name");
                SetDynamicSize(name, Label.FontSizeProperty, "14");

                var email = Add(grid, new Label { TextColor = Styles.Colors.TextColorDark, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Start,
                    MaxLines = 1, LineBreakMode = LineBreakMode.TailTruncation }, 3, 4);
                email.SetBinding(Label.TextProperty, new Binding("Email", converter: StringIsNullOrEmptyDisplayConverter.Instance));
                SetDynamicSize(email, Label.FontSizeProperty, "11");
                SetDynamicSize(email, View.MarginProperty, "2, 5, 0, 0");

                var signed = Add(grid, new Label { TextColor = Styles.Colors.TextColorDark, HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Start }, 4, 4);
                signed.SetBinding(Label.TextProperty, "SignedDateStatus");
                SetDynamicSize(signed, Label.FontSizeProperty, "11");
                SetDynamicSize(signed, View.MarginProperty, "2, 2, 0, 0");

                // Row 4, columns 2 to 4, kept at the bottom edge. The colour bar's column and the
                // trailing column stay unlined.
                var separator = Add(grid, new BoxView { HeightRequest = 1, VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.Fill, Color = Styles.Colors.LineColorGray }, 4, 2, 1, 3);
                separator.SetBinding(IsVisibleProperty, "IsVisibleLineSeparator");
                return grid;
            }

            /// <summary>
            /// Puts the view in the given cell and spans, adds it to the grid and returns it typed
            /// so the caller can keep binding it. Both spans default to one.
            /// </summary>
            private static T Add<T>(Grid grid, T view, int row, int column, int rowSpan = 1, int columnSpan = 1) where T : View
            {
                Grid.SetRow(view, row);
                Grid.SetColumn(view, column);
                Grid.SetRowSpan(view, rowSpan);
                Grid.SetColumnSpan(view, columnSpan);
                grid.Children.Add(view);
                return view;
            }
        }
    }
}
