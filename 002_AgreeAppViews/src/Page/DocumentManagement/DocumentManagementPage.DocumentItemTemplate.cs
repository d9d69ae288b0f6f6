/*
 * Builds the list cell for one document row: a CustomViewCell holding a 4×3 Grid with a type icon
 * and an optional "in person" badge in the first column, and the document name, sender, expiration
 * status and update time to its right. Each element reads the row's binding context by property
 * name (Icon, IsDisplayInPerson, Status, DocumentName, Sender, ExpirationStatus,
 * UpdatedTimeDisplay), so the item type must expose those names. Badge width follows the shared
 * LanguageUtil.CurrentLanguage, and the time text is formatted through the shared
 * DateTimeFormatConverter.Instance. Every element is placed with Grid attached properties before
 * being added to the grid's children.
 */
using AgreeApp.Logics.Util;
using AgreeApp.Views.Converters;
using AgreeApp.Views.Markup.Behavior;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Styles;
using Microsoft.Maui.Controls.Shapes;
using Colors = AgreeApp.Views.Styles.Colors;


namespace AgreeApp.Views.Page.DocumentManagement;

/// <summary>
/// 書類管理ページ
/// </summary>
public partial class DocumentManagementPage : Bases.PageBase

{
    /// <summary>
    /// 書類一覧のセルテンプレート
    /// </summary>
    private sealed partial class DocumentItemTemplate
    {
        /// <summary>
        /// Creates a fresh set of controls on every call and returns the cell typed as object;
        /// nothing is cached, so rows never share control instances.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var icon = new Image
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 21.Height(),
                WidthRequest = 21.Width(),
                Triggers =
                {
                    new DataTrigger(typeof(Image))
                    {
                        // When IsDisplayInPerson matches "True", the icon leaves its centred
                        // position and moves to the top of its three-row span with a 19-unit top
                        // margin, freeing the lower part of column 0 for the badge; the "False"
                        // fallback keeps the trigger inactive if the property cannot be resolved.
                        Binding = new Binding("IsDisplayInPerson") { FallbackValue = "False" },
                        Value = "True",
                        Setters ={
                            new Setter {
                                Property = View.VerticalOptionsProperty,
                                Value = LayoutOptions.Start
                            },
                            new Setter {
                                Property= View.MarginProperty,
                                Value = new Thickness(0, 19.FromDevice(), 0, 0)
                            }
                        }
                    }
                },
            };
            icon.SetBinding(Image.SourceProperty, new Binding("Icon"));
            // Spanning all three rows keeps the icon centred on the full cell height in the first
            // column.
            Grid.SetColumn(icon, 0);
            Grid.SetRow(icon, 0);
            Grid.SetRowSpan(icon, 3);

            var inPersonBadge = new Border
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 17.FromDevice(),
                WidthRequest = 32.FromDevice(),
                Margin = new Thickness(0, 0, 0, 19.FromDevice()),
                StrokeShape = new RoundRectangle
                {
                    StrokeThickness = 0,
                    CornerRadius = new CornerRadius(5.FromDevice()),
                },
                Triggers =
                {
                    new DataTrigger(typeof(Border))
                    {
                        // The path "." binds to the CurrentLanguage object itself, so when it
                        // equals "en" the badge widens from 32 device units to 56 width units to
                        // fit the label text.
                        Binding = new Binding(".", source: LanguageUtil.CurrentLanguage),
                        Value = "en",
                        Setters ={
                            new Setter {
                                Property = View.WidthRequestProperty,
                                Value = 56.Width()
                            }
                        }
                    }
                },
            };
            // Visibility uses the same flag as the icon trigger, so the badge appears exactly when
            // the icon shifts up; its colour comes from Status through
            // DocumentStateToColorConverter.
            inPersonBadge.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDisplayInPerson") { FallbackValue = "False" });
            inPersonBadge.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Status", converter: DocumentStateToColorConverter.Instance));
            Grid.SetColumn(inPersonBadge, 0);
            Grid.SetRow(inPersonBadge, 0);
            Grid.SetRowSpan(inPersonBadge, 3);

            // The label shares the badge's column and row span and is listed after it in the
            // grid's children, so it is drawn on top; its 20-unit bottom margin against the
            // badge's 19 places the text inside the 17-unit-high badge.
            var inPersonLabel = new Label
            {
                Text = AppResources.InPerson,
                FontSize = 11.FromDevice(),
                TextColor = Colors.TextColorWhite,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 20.FromDevice()),
            };
            // Bound to the same flag as the badge so the text never shows without its background.
            inPersonLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDisplayInPerson") { FallbackValue = "False" });
            Grid.SetColumn(inPersonLabel, 0);
            Grid.SetRow(inPersonLabel, 0);
            Grid.SetRowSpan(inPersonLabel, 3);

            // Bottom alignment in row 0 keeps the name close to the sender line beneath it;
            // spanning columns 1–2 lets long names use the width of both.
            var documentNameLabel = new Label
            {
                Style = (Style)Application.Current.Resources["baseLongTextListViewStyle"],
                TextColor = Colors.TextColorDark,
                FontFamily = Fonts.JapanBold,
                FontSize = 14.Font(),
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
            };
            documentNameLabel.SetBinding(Label.TextProperty, new Binding("DocumentName"));
            Grid.SetColumn(documentNameLabel, 1);
            Grid.SetColumnSpan(documentNameLabel, 2);
            Grid.SetRow(documentNameLabel, 0);

            // Column 1 is Auto width, so the width of this caption decides where the sender text
            // in column 2 begins.
            var fromLabel = new Label
            {
                FontSize = 11.FromDevice(),
                TextColor = Colors.TextColorDark,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                Text = AppResources.From,
            };
            Grid.SetColumn(fromLabel, 1);
            Grid.SetRow(fromLabel, 1);

            var senderLabel = new Label
            {
                Style = (Style)Application.Current.Resources["baseLongTextListViewStyle"],
                TextColor = Colors.TextColorDark,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 11.FromDevice(),
            };
            // Empty or null senders are handled by StringIsNullOrEmptyDisplayConverter; the "-"
            // fallback applies only when the binding itself cannot be resolved.
            senderLabel.SetBinding(Label.TextProperty, new Binding("Sender", converter: StringIsNullOrEmptyDisplayConverter.Instance) { FallbackValue = "-" });
            Grid.SetColumn(senderLabel, 2);
            Grid.SetRow(senderLabel, 1);

            // This label and the updated-time label share row 2 across columns 1–2: this one is
            // start-aligned and the other fills the row with end-aligned text, so they sit at
            // opposite ends of the same line.
            var expirationStatusLabel = new Label
            {
                TextColor = Colors.TextColorDark,
                FontSize = 11.FromDevice(),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
            };
            expirationStatusLabel.SetBinding(Label.TextProperty, new Binding("ExpirationStatus"));
            Grid.SetColumn(expirationStatusLabel, 1);
            Grid.SetColumnSpan(expirationStatusLabel, 2);
            Grid.SetRow(expirationStatusLabel, 2);

            var updatedTimeLabel = new Label
            {
                TextColor = Colors.TextColorDark,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 11.FromDevice(),
            };
            // The second binding feeds the converter's own FormatTime property alongside the time
            // value, so the converter receives the current format with each conversion; the
            // parameter "true" is passed to the converter unchanged.
            updatedTimeLabel.SetBinding(Label.TextProperty, new MultiBinding()
            {
                Converter = DateTimeFormatConverter.Instance,
                ConverterParameter = "true",
                Bindings = { new Binding("UpdatedTimeDisplay"),
                    new Binding("FormatTime", source: DateTimeFormatConverter.Instance),}
            });
            Grid.SetColumn(updatedTimeLabel, 1);
            Grid.SetColumnSpan(updatedTimeLabel, 2);
            Grid.SetRow(updatedTimeLabel, 2);

            // With an 80-unit cell, the row stars 0.375/0.25/0.375 give about 30, 20 and 30 units
            // if the grid fills the cell height. The three star columns share the width left after
            // the Auto column in the ratio 0.178/0.758/0.064; the last column holds no children
            // and acts as a right margin. Children order sets drawing order, which is why the
            // badge precedes its label.
            var cell = new CustomViewCell
            {
                HighlightBackgroundColor = Colors.ListViewHightlightColor,
                Height = 80.Height(),
                View = new Grid
                {
                    Style = (Style)Application.Current.Resources["gridBaseStyle"],
                    BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
                    ColumnDefinitions=
                    {
                        new ColumnDefinition{ Width=new GridLength (0.178,GridUnitType.Star)},
                        new ColumnDefinition{ Width = GridLength.Auto},
                        new ColumnDefinition { Width = new GridLength(0.758, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.064, GridUnitType.Star) }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition{ Height = new GridLength(0.375, GridUnitType.Star) },
                        new RowDefinition{ Height = new GridLength(0.25, GridUnitType.Star) },
                        new RowDefinition{ Height = new GridLength(0.375, GridUnitType.Star) }
                    },
                    Children =
                    {
                        icon,
                        inPersonBadge,
                        inPersonLabel,
                        documentNameLabel,
                        fromLabel,
                        senderLabel,
                        expirationStatusLabel,
                        updatedTimeLabel,
                    }
                }

            };


            return cell;
        }
    }
}
