/*
 * Builds one row of the receiver list in code as a Grid, with the order number on the left, the
 * name, email-or-phone and organization stacked in the middle, an edit label on the right and a
 * separator along the bottom. Every size string goes through ProvideSize, which evaluates it with
 * the DynamicSize markup extension against the element, the grid, parentValues and PageScopes. The
 * labels bind to the row item, while the edit label's command comes from the element named "main",
 * found through FindInScopes. Rows and columns are appended in order, so the indices passed to
 * Grid.SetRow and Grid.SetColumn depend on that order.
 */
using System;
using AgreeApp.Views.Model.Request;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.ViewModel.Request;
using Microsoft.Maui.Devices;
using Newtonsoft.Json;
using Prism.Navigation.Xaml;
using AgreeApp.Views.Util.KeyboardOverlapEditable;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Controls.Shapes;
using AgreeApp.Views.Converters;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;

namespace AgreeApp.Views.Page.Request;

public partial class SettingDestinationInfoPage : Bases.PageBase, IKeyboardOverlapEditableHandler
{
    private sealed partial class SettingDestinationInfoTemplate
    {
        // 受信者一覧の1行分
        internal object LoadDataTemplate()
        {
            // Spacing is zero so that the fixed-size rows and columns alone set the gaps between
            // cells.
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                BackgroundColor = Styles.Colors.GridBackgroundWhite,
                RowSpacing = 0d,
                ColumnSpacing = 0d,
            };
            // The cast to double assumes DynamicSize returns a double for HeightRequestProperty;
            // any other type would throw InvalidCastException here.
            grid.HeightRequest = (double)ProvideSize("84", VisualElement.HeightRequestProperty, grid);

            // The resulting row indices are 0 (9), 1 auto for the name, 2 (4), 3 auto for the
            // email or phone, 4 (4), 5 auto for the organization, and 6 star for the rest, which
            // gives seven rows in all.
            AddRow(grid, "9");
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            AddRow(grid, "4");
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            AddRow(grid, "4");
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // The resulting column indices are 0 (5), 1 (6), 2 (44) for the order number, 3 (23),
            // 4 star for the text, 5 (35) for edit and 6 (20), which gives seven columns in all.
            AddColumn(grid, "5");
            AddColumn(grid, "6");
            AddColumn(grid, "44");
            AddColumn(grid, "23");
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            AddColumn(grid, "35");
            AddColumn(grid, "20");

            // 順番
            var orderNoLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = Styles.Fonts.JapanBold,
                TextColor = Styles.Colors.TextColorDark,
            };
            Grid.SetRow(orderNoLabel, 0);
            // Spanning all seven rows lets VerticalOptions.Center center the number over the full
            // row height, not just one cell.
            Grid.SetRowSpan(orderNoLabel, 7);
            Grid.SetColumn(orderNoLabel, 2);
            orderNoLabel.FontSize = (double)ProvideSize("20", Label.FontSizeProperty, orderNoLabel, grid);
            orderNoLabel.Margin = (Thickness)ProvideSize("0, 0, 0, 3", View.MarginProperty, orderNoLabel, grid);
            orderNoLabel.SetBinding(Label.TextProperty, new Binding("OrderNo"));
            grid.Children.Add(orderNoLabel);

            // 氏名
            var nameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation,
                FontFamily = Styles.Fonts.JapanBold,
                TextColor = Styles.Colors.TextColorDark,
            };
            Grid.SetRow(nameLabel, 1);
            Grid.SetColumn(nameLabel, 4);
            nameLabel.FontSize = (double)ProvideSize("14", Label.FontSizeProperty, nameLabel, grid);
            // Name, EmailOrPhone and OrganizeName all pass through the same converter, so empty
            // values render the same way in all three labels.
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name", converter: StringIsNullOrEmptyDisplayConverter.Instance));
            grid.Children.Add(nameLabel);

            // メールアドレスまたは電話番号
            var emailOrPhoneLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Styles.Colors.TextColorDark,
            };
            Grid.SetRow(emailOrPhoneLabel, 3);
            Grid.SetColumn(emailOrPhoneLabel, 4);
            emailOrPhoneLabel.FontSize = (double)ProvideSize("11", Label.FontSizeProperty, emailOrPhoneLabel, grid);
            emailOrPhoneLabel.SetBinding(Label.TextProperty, new Binding("EmailOrPhone", converter: StringIsNullOrEmptyDisplayConverter.Instance));
            grid.Children.Add(emailOrPhoneLabel);

            // 組織名
            var organizeNameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Styles.Colors.TextColorDark,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            Grid.SetRow(organizeNameLabel, 5);
            Grid.SetColumn(organizeNameLabel, 4);
            organizeNameLabel.FontSize = (double)ProvideSize("11", Label.FontSizeProperty, organizeNameLabel, grid);
            organizeNameLabel.SetBinding(Label.TextProperty, new Binding("OrganizeName", converter: StringIsNullOrEmptyDisplayConverter.Instance));
            grid.Children.Add(organizeNameLabel);

            // 区切り線
            var separator = new BoxView
            {
                HeightRequest = 1d,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End,
            };
            Grid.SetRow(separator, 6);
            // A span of 7 covers every column, and the margin then insets the line from both
            // edges.
            Grid.SetColumnSpan(separator, 7);
            separator.Margin = (Thickness)ProvideSize("19.5, 0, 20.5, 0", View.MarginProperty, separator, grid);
            // Each item decides through IsVisibleLineSeparator whether its own line is shown.
            separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleLineSeparator"));
            separator.Color = Styles.Colors.LineColorGray;
            grid.Children.Add(separator);

            // 編集
            var editLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Styles.Colors.TextColorBlue,
            };
            Grid.SetRow(editLabel, 0);
            Grid.SetRowSpan(editLabel, 7);
            Grid.SetColumn(editLabel, 5);
            editLabel.FontSize = (double)ProvideSize("14", Label.FontSizeProperty, editLabel, grid);
            editLabel.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
            // The source is the element named "main", so the command is read from that element's
            // BindingContext rather than from the row item; if no scope has "main", the source is
            // null.
            editLabel.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.EditReceiverCommand", source: FindInScopes("main")));
            // The "." path passes the row's own binding context, the item itself, as the command
            // parameter.
            editLabel.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
            editLabel.Text = AppResources.Edit;
            editLabel.Effects.Add(new TouchEffect());
            grid.Children.Add(editLabel);

            return grid;
        }

        /// <summary>
        /// A new array is built on each access, and its order sets precedence: _scope111 is
        /// searched first, then _scope5, then _scope0.
        /// </summary>
        private INameScope[] PageScopes => new INameScope[] { _scope111, _scope5, _scope0 };

        /// <summary>
        /// Returns the first match in PageScopes order; null scopes are skipped by the ?. operator,
        /// and null is returned when no scope finds the name.
        /// </summary>
        private object FindInScopes(string name)
        {
            foreach (var scope in PageScopes)
            {
                var element = scope?.FindByName(name);
                if (element != null)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// The row is appended, so its index equals the RowDefinitions count before the call.
        /// </summary>
        private void AddRow(Grid grid, string size)
        {
            var row = new RowDefinition();
            // The string is evaluated for HeightProperty with the row itself as the first target
            // and the grid as its parent.
            row.Height = (GridLength)ProvideSize(size, RowDefinition.HeightProperty, row, grid);
            grid.RowDefinitions.Add(row);
        }

        /// <summary>
        /// The column is appended, so its index equals the ColumnDefinitions count before the call.
        /// </summary>
        private void AddColumn(Grid grid, string size)
        {
            var column = new ColumnDefinition();
            column.Width = (GridLength)ProvideSize(size, ColumnDefinition.WidthProperty, column, grid);
            grid.ColumnDefinitions.Add(column);
        }

        /// <summary>
        /// The target chain is the given targets followed by parentValues; for example,
        /// ProvideSize("14", Label.FontSizeProperty, nameLabel, grid) yields [nameLabel, grid, then
        /// each parentValues entry].
        /// </summary>
        private object ProvideSize(string value, BindableProperty property, params object[] targets)
        {
            var objectAndParents = new object[targets.Length + parentValues.Length];
            Array.Copy(targets, 0, objectAndParents, 0, targets.Length);
            Array.Copy(parentValues, 0, objectAndParents, targets.Length, parentValues.Length);

            // One provider is registered under both IProvideValueTarget and IReferenceProvider, so
            // the extension can read the target object and property and also resolve names through
            // PageScopes.
            var targetProvider = new SimpleValueTargetProvider(objectAndParents, property, PageScopes, false);
            var serviceProvider = new XamlServiceProvider();
            serviceProvider.Add(typeof(IProvideValueTarget), targetProvider);
            serviceProvider.Add(typeof(IReferenceProvider), targetProvider);

            var size = new DynamicSize { Value = value };
            // The return type depends on DynamicSize and the property, and every caller casts it
            // to the type that property expects.
            return ((IMarkupExtension)size).ProvideValue(serviceProvider);
        }
    }
}
