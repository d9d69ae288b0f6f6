/*
 * Builds, in code, one row of a list showing a signer of a document. The row is a Grid holding a
 * colour bar, an order number, a status icon, the name, the email, the signed date and state, and
 * a bottom separator line. Every size, margin, row height and column width goes through
 * SetDynamicSize. That method runs the DynamicSize markup extension by hand, with a small service
 * provider that exposes the target object and property, and then assigns the result. All shown
 * text, colour and visibility comes from bindings, so the grid shows nothing until a
 * BindingContext with the bound property names is set.
 */
using Microsoft.Maui.Graphics;
using Prism.Navigation;
using Mopups.Pages;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Styles;
using Microsoft.Maui.Networking;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using AgreeApp.Views.Controls;
using AgreeApp.Views.Converters;
using AgreeApp.Views.Markup.Extension;
using Microsoft.Maui.Controls.Xaml;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class DocumentDetailPage : PageBase, INavigationAware
{
    private sealed partial class DocumentDetailTemplate
    {
        /// <summary>
        /// Each call creates a new Grid and new child elements and shares none of them with earlier
        /// calls, so the result can be used for one item at a time. It is returned typed as object.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var grid = new Grid();
            SetDynamicSize(grid, VisualElement.HeightRequestProperty, "84");
            grid.HorizontalOptions = LayoutOptions.Fill;
            grid.VerticalOptions = LayoutOptions.Fill;
            grid.RowSpacing = 0d;
            grid.ColumnSpacing = 0d;

            // AddRow appends in call order, so the rows are 0=12, 1=14, 2=4, 3=21, and row 4 is a
            // star row that takes whatever height is left.
            AddRow(grid, "12");
            AddRow(grid, "14");
            AddRow(grid, "4");
            AddRow(grid, "21");
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Columns become 0=5, 1=13, then three star columns, then 5=18. The star weights sum
            // to 0.904 and split the leftover width about 17.7%, 11.5% and 70.8% (for example 0.16
            // / 0.904 ≈ 0.177).
            AddColumn(grid, "5");
            AddColumn(grid, "13");
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.16, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.104, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.64, GridUnitType.Star) });
            AddColumn(grid, "18");

            // Spans all five rows of column 0 at height 80 inside the 84-high grid, centred, so it
            // reads as a vertical bar on the left edge.
            var signerColor = new BoxView();
            Grid.SetRow(signerColor, 0);
            Grid.SetRowSpan(signerColor, 5);
            Grid.SetColumn(signerColor, 0);
            SetDynamicSize(signerColor, VisualElement.HeightRequestProperty, "80");
            signerColor.HorizontalOptions = LayoutOptions.Fill;
            signerColor.VerticalOptions = LayoutOptions.Center;
            signerColor.SetBinding(BoxView.ColorProperty, new Binding("CorrespondentSignerColor"));
            grid.Children.Add(signerColor);

            // Sits in column 2 and covers rows 2 to 4, aligned to the top of row 2.
            var orderLabel = new Label();
            Grid.SetRow(orderLabel, 2);
            Grid.SetColumn(orderLabel, 2);
            Grid.SetRowSpan(orderLabel, 3);
            orderLabel.HorizontalOptions = LayoutOptions.Center;
            orderLabel.VerticalOptions = LayoutOptions.Start;
            SetDynamicSize(orderLabel, Label.FontSizeProperty, "20");
            orderLabel.FontFamily = AgreeApp.Views.Styles.Fonts.JapanBold;
            SetDynamicSize(orderLabel, View.MarginProperty, "2, 0, 0, 0");
            orderLabel.TextColor = AgreeApp.Views.Styles.Colors.TextColorDark;
            orderLabel.SetBinding(Label.TextProperty, new Binding("OrderNo"));
            grid.Children.Add(orderLabel);

            // Placed in column 3 from row 3 down, so its top lines up with the email line rather
            // than the name.
            var statusIcon = new Image();
            Grid.SetRow(statusIcon, 3);
            Grid.SetRowSpan(statusIcon, 2);
            Grid.SetColumn(statusIcon, 3);
            statusIcon.HorizontalOptions = LayoutOptions.Start;
            statusIcon.VerticalOptions = LayoutOptions.Start;
            SetDynamicSize(statusIcon, VisualElement.WidthRequestProperty, "21");
            SetDynamicSize(statusIcon, VisualElement.HeightRequestProperty, "24");
            SetDynamicSize(statusIcon, View.MarginProperty, "2, 0, 0, 0");
            statusIcon.SetBinding(Image.SourceProperty, new Binding("IconStatus"));
            grid.Children.Add(statusIcon);

            // Column 4 covers rows 1 to 3. MaxLines 1 with tail truncation keeps a long name on
            // one line that ends with an ellipsis instead of wrapping into the rows below.
            var nameLabel = new Label();
            Grid.SetRow(nameLabel, 1);
            Grid.SetColumn(nameLabel, 4);
            Grid.SetRowSpan(nameLabel, 3);
            nameLabel.HorizontalOptions = LayoutOptions.Start;
            nameLabel.VerticalOptions = LayoutOptions.Fill;
            nameLabel.VerticalTextAlignment = TextAlignment.Start;
            nameLabel.MaxLines = 1;
            nameLabel.LineBreakMode = LineBreakMode.TailTruncation;
            SetDynamicSize(nameLabel, Label.FontSizeProperty, "14");
            nameLabel.FontFamily = AgreeApp.Views.Styles.Fonts.JapanBold;
            nameLabel.TextColor = AgreeApp.Views.Styles.Colors.TextColorDark;
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
            grid.Children.Add(nameLabel);

            var emailLabel = new Label();
            Grid.SetRow(emailLabel, 3);
            Grid.SetColumn(emailLabel, 4);
            emailLabel.HorizontalOptions = LayoutOptions.Start;
            emailLabel.VerticalOptions = LayoutOptions.Start;
            emailLabel.MaxLines = 1;
            emailLabel.LineBreakMode = LineBreakMode.TailTruncation;
            SetDynamicSize(emailLabel, Label.FontSizeProperty, "11");
            emailLabel.FontAttributes = FontAttributes.None;
            SetDynamicSize(emailLabel, View.MarginProperty, "2, 5, 0, 0");
            emailLabel.TextColor = AgreeApp.Views.Styles.Colors.TextColorDark;
            // The Email value passes through StringIsNullOrEmptyDisplayConverter before display,
            // rather than being bound raw.
            emailLabel.SetBinding(Label.TextProperty, new Binding("Email", converter: StringIsNullOrEmptyDisplayConverter.Instance));
            grid.Children.Add(emailLabel);

            // Signed label shares column 4 with the name and email and sits in the star row 4
            // beneath them.
            var signedLabel = new Label();
            Grid.SetRow(signedLabel, 4);
            Grid.SetColumn(signedLabel, 4);
            signedLabel.HorizontalOptions = LayoutOptions.Start;
            signedLabel.VerticalOptions = LayoutOptions.Start;
            SetDynamicSize(signedLabel, Label.FontSizeProperty, "11");
            SetDynamicSize(signedLabel, View.MarginProperty, "2, 5, 0, 0");
            signedLabel.TextColor = AgreeApp.Views.Styles.Colors.TextColorDark;
            signedLabel.FontAttributes = FontAttributes.None;

            // Two spans in one FormattedString let the date and the signed state render in a
            // single label, one after the other.
            var signedText = new FormattedString();

            var signedDateSpan = new Span();
            signedDateSpan.FontAttributes = FontAttributes.None;
            SetDynamicSize(signedDateSpan, Span.FontSizeProperty, "11");
            signedDateSpan.TextColor = AgreeApp.Views.Styles.Colors.TextColorDark;
            signedDateSpan.FontFamily = AgreeApp.Views.Styles.Fonts.JapanRegular;
            // The converter receives both bound values together, with the string "true" as its
            // parameter, and produces the date text.
            var signedDateBinding = new MultiBinding
            {
                Converter = SignedDateToStringConverter.Instance,
                ConverterParameter = "true",
            };
            signedDateBinding.Bindings.Add(new Binding("SignedDateDisplay"));
            // This binding's source is the DateTimeFormatConverter.Instance object itself, not the
            // BindingContext, so FormatTime is read from that shared instance.
            signedDateBinding.Bindings.Add(new Binding("FormatTime", source: DateTimeFormatConverter.Instance));
            signedDateSpan.SetBinding(Span.TextProperty, signedDateBinding);
            signedText.Spans.Add(signedDateSpan);

            // The state span sets no font, size or colour of its own.
            var signedStateSpan = new Span();
            signedStateSpan.SetBinding(Span.TextProperty, new Binding("SignedStatus", converter: SignedStateToStringConverter.Instance));
            signedText.Spans.Add(signedStateSpan);

            signedLabel.FormattedText = signedText;
            grid.Children.Add(signedLabel);

            // Row 4 across columns 2 to 4, pinned to the bottom edge. HeightRequest is set
            // directly to 1 instead of through DynamicSize, and IsVisibleLineSeparator decides
            // whether it shows for this item.
            var separator = new ContentView();
            Grid.SetRow(separator, 4);
            Grid.SetColumn(separator, 2);
            Grid.SetColumnSpan(separator, 3);
            separator.HeightRequest = 1d;
            separator.HorizontalOptions = LayoutOptions.Fill;
            separator.VerticalOptions = LayoutOptions.End;
            separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleLineSeparator"));
            separator.BackgroundColor = AgreeApp.Views.Styles.Colors.LineColorGray;
            grid.Children.Add(separator);

            return grid;
        }

        /// <summary>
        /// Each call adds one row after the existing ones, so call order fixes the row index.
        /// </summary>
        private static void AddRow(Grid grid, string height)
        {
            var row = new RowDefinition();
            SetDynamicSize(row, RowDefinition.HeightProperty, height);
            grid.RowDefinitions.Add(row);
        }

        private static void AddColumn(Grid grid, string width)
        {
            var column = new ColumnDefinition();
            SetDynamicSize(column, ColumnDefinition.WidthProperty, width);
            grid.ColumnDefinitions.Add(column);
        }

        /// <summary>
        /// Mimics what the XAML loader does: it builds a DynamicSize with the text value and asks
        /// it for a value for this exact target and property. That result is then written with
        /// SetValue, so the stored value is whatever the extension produced for the property's
        /// type.
        /// </summary>
        private static void SetDynamicSize(BindableObject target, BindableProperty property, string value)
        {
            var size = new DynamicSize { Value = value };
            // The cast calls the non-generic ProvideValue, which returns object. The target object
            // and property are passed in so the extension can see what it is sizing.
            object result = ((IMarkupExtension)size).ProvideValue(new ValueTargetProvider(target, property));
            target.SetValue(property, result);
        }

        /// <summary>
        /// Minimal IServiceProvider that answers only IProvideValueTarget, giving the markup
        /// extension the object and property it is setting.
        /// </summary>
        private sealed class ValueTargetProvider : IServiceProvider, IProvideValueTarget
        {
            public ValueTargetProvider(object targetObject, object targetProperty)
            {
                TargetObject = targetObject;
                TargetProperty = targetProperty;
            }

            public object TargetObject { get; }

            public object TargetProperty { get; }

            public object GetService(Type serviceType)
            {
                // Any other service type yields null, so an extension that asked for another
                // service would get nothing back.
                return serviceType == typeof(IProvideValueTarget) ? this : null;
            }
        }
    }
}
