/*
 * Builds, in code, the row template for the users listed on the approver edit page.
 * LoadDataTemplate returns a ViewCell whose grid shows name, e-mail and department on the left
 * and, on the right, an add icon and a status text beneath a transparent touch box. DataTriggers
 * on the item's VisibleIconAdd switch the row. While it is true, the box takes taps and runs the
 * page view model's AddOrReplaceApproverCommand with the row's item. While it is false, taps pass
 * through and the status text turns the normal color.
 */
using AgreeApp.Views.Converters;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;

namespace AgreeApp.Views.Page.Request;

public partial class SettingDestinationApproverEditPage
{
    private SettingDestinationApproverEditPage main;
    private Label lbStateListMessage;
    private BorderEntry entrySearch;
    private Image imgEntrySearch;
    private BorderPicker pickerDepartment;
    private ListViewCustom usersList;
    private ContentView simulatorGestureDismissKeyboard;
    private NavigationBar navBar;

    /// <summary>
    /// One user row, as SettingDestinationApproverEditPage.xaml draws it: name, e-mail, department
    /// and the add/replace action, which only a user not yet added can take.
    /// </summary>
    private sealed partial class ApproverRowTemplate
    {
        internal object[] parentValues;
        /// <summary>
        /// root must already be the page when LoadDataTemplate runs: the status label's Loaded
        /// handler and the command binding's source both use it.
        /// </summary>
        internal SettingDestinationApproverEditPage root;

        internal object LoadDataTemplate()
        {
            // Each row is a fixed 84 units high, scaled by DynamicSize.
            var grid = new Grid { RowSpacing = 0, ColumnSpacing = 0, HeightRequest = DynamicSize.CalculateSize(84) };
            // Each entry encodes a row: negative means Auto, 0 means Star, and any other value is
            // a scaled fixed height. So 13, Auto, 3, Auto, 2, Auto, Star gives three text lines in
            // rows 1, 3 and 5, with small gaps between them and the slack at the bottom.
            foreach (var height in new[] { 13d, -1, 3, -1, 2, -1, 0 })
                grid.RowDefinitions.Add(new RowDefinition(height < 0 ? GridLength.Auto : height == 0 ? GridLength.Star : DynamicSize.CalculateSize(height)));
            // Same encoding for columns: a 28 left margin, Star for the text (column 1), 16, Auto
            // for the icon (column 3), 16, Auto for the status (column 5) and a 20 right margin.
            foreach (var width in new[] { 28d, 0, 16, -1, 16, -1, 20 })
                grid.ColumnDefinitions.Add(new ColumnDefinition(width < 0 ? GridLength.Auto : width == 0 ? GridLength.Star : DynamicSize.CalculateSize(width)));
            // A white background across all 7 rows and 7 columns, so the whole cell is painted,
            // gaps included.
            var background = new BoxView { Color = Styles.Colors.GridBackgroundWhite };
            Grid.SetRowSpan(background, 7);
            Grid.SetColumnSpan(background, 7);
            grid.Add(background);
            // Name, e-mail and department share the Star column 1, each in its own Auto row.
            grid.Add(Text("Name", 14, Styles.Fonts.JapanBold), 1, 1);
            grid.Add(Text("Email", 11, null), 1, 3);
            grid.Add(Text("Department", 11, null), 1, 5);

            var box = new BoxView { Color = Microsoft.Maui.Graphics.Colors.Transparent };
            var icon = new Image
            {
                Source = "icon_add", Aspect = Aspect.AspectFit, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center,
                WidthRequest = DynamicSize.CalculateSize(18), HeightRequest = DynamicSize.CalculateSize(18),
            };
            icon.SetBinding(VisualElement.IsVisibleProperty, "VisibleIconAdd");
            // The icon, and below it the status, bind their Opacity to the box, so they fade along
            // with it.
            icon.SetBinding(VisualElement.OpacityProperty, new Binding("Opacity", source: box));
            // Spanning all rows centers the icon vertically in the whole cell rather than in row
            // 0.
            Grid.SetRowSpan(icon, 7);
            grid.Add(icon, 3, 0);

            var status = new Label
            {
                FontSize = DynamicSize.CalculateSize(16), TextColor = Styles.Colors.TextColorBlue, InputTransparent = true,
                HorizontalTextAlignment = TextAlignment.End, VerticalOptions = LayoutOptions.Center,
            };
            status.SetBinding(Label.TextProperty, "AddedStatus");
            status.SetBinding(VisualElement.OpacityProperty, new Binding("Opacity", source: box));
            // When VisibleIconAdd is false, the status switches from blue to the normal text
            // color.
            status.Triggers.Add(Trigger(typeof(Label), false, (Label.TextColorProperty, Styles.Colors.NormalTextColor)));
            // Each status label is handed to the page's handler once it has loaded.
            status.Loaded += root.OnLabelAddOrReplaceApproverLoaded;
            Grid.SetRowSpan(status, 7);
            grid.Add(status, 5, 0);

            // While VisibleIconAdd is true, the box takes touches and highlights. The command
            // binding uses the page as its source because the row's own BindingContext is the list
            // item, and "." passes that item as the parameter.
            box.Triggers.Add(Trigger(typeof(BoxView), true, (VisualElement.InputTransparentProperty, false), (TouchEffect.IsHighlightOpacityProperty, true),
                (TouchEffect.CommandProperty, new Binding("BindingContext.AddOrReplaceApproverCommand", source: root)), (TouchEffect.CommandParameterProperty, new Binding("."))));
            // While it is false, touches go through the box and nothing highlights, so tapping the
            // row does nothing.
            box.Triggers.Add(Trigger(typeof(BoxView), false, (VisualElement.InputTransparentProperty, true), (TouchEffect.IsHighlightOpacityProperty, false)));
            box.Effects.Add(new TouchEffect());
            Grid.SetRowSpan(box, 7);
            Grid.SetColumnSpan(box, 5);
            // Placed at column 2 and spanning five columns (2 through 6), the box covers the icon
            // and status area up to the right edge but not the text column.
            grid.Add(box, 2, 0);
            // Wrapped in a ViewCell, the cell type a ListView item template returns.
            return new ViewCell { View = grid };
        }

        private static Label Text(string path, double fontSize, string fontFamily)
        {
            // Each label is one tail-truncated line that lets touches pass through to what lies
            // below.
            var label = new Label
            {
                FontSize = DynamicSize.CalculateSize(fontSize), FontFamily = fontFamily, TextColor = Styles.Colors.TextColorDark, InputTransparent = true,
                VerticalOptions = LayoutOptions.Center, MaxLines = 1, LineBreakMode = LineBreakMode.TailTruncation,
            };
            label.SetBinding(Label.TextProperty, new Binding(path, converter: StringIsNullOrEmptyDisplayConverter.Instance));
            return label;
        }

        /// <summary>
        /// Sets the given values while VisibleIconAdd equals the value.
        /// </summary>
        private static DataTrigger Trigger(Type type, bool visibleIconAdd, params (BindableProperty Property, object Value)[] setters)
        {
            // The path is relative to the row's item, so each trigger reads that item's own
            // VisibleIconAdd.
            var trigger = new DataTrigger(type) { Binding = new Binding("VisibleIconAdd"), Value = visibleIconAdd };
            foreach (var (property, value) in setters)
                trigger.Setters.Add(new Setter { Property = property, Value = value });
            return trigger;
        }
    }
}
