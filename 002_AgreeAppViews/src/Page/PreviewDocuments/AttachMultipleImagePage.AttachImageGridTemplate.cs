/*
 * Builds the view for one cell of the photo-selection grid, shown as a collection item template on
 * the multiple-photo page. LoadDataTemplate assembles a Grid whose children are layered in the
 * middle column: a select button, the photo, a selection shade, a selected mark, and an add button
 * with its icon and label. Sizes and the "main" reference are resolved by running markup
 * extensions through ProvideValue and MarkupValueTarget, which give them a parent chain of the
 * element, the grid and parentValues. Both root and parentValues must be assigned before
 * LoadDataTemplate is called.
 */
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using AppColors = AgreeApp.Views.Styles.Colors;

namespace AgreeApp.Views.Page.PreviewDocuments;

/// <summary>
///     複数写真選択画面
/// </summary>
public partial class AttachMultipleImagePage : PageBase
{
    private sealed partial class AttachImageGridTemplate
    {
        /// <summary>
        /// Appended after the element being configured and the grid to form the parent chain handed
        /// to markup extensions; it must not be null, since Concat rejects a null sequence.
        /// </summary>
        internal object[] parentValues;
        /// <summary>
        /// Page whose Resources dictionary supplies the "AddStyle" style used by ProvideStyle.
        /// </summary>
        internal AttachMultipleImagePage root;

        /// <summary>
        /// Each call returns a new Grid; children are added in drawing order, so a later child is
        /// drawn above an earlier one in the same cell.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var grid = new Grid
            {
                Padding = new Thickness(0d),
                RowSpacing = 0d,
                ColumnSpacing = 0d
            };

            // Rows 0–2 (34 + 51 + 61 = 146) hold the overlaid content; row 3 (15) holds no child
            // and leaves space below each cell. Columns 7 / 161 / 7 centre the content in column
            // 1.
            AddRow(grid, "34");
            AddRow(grid, "51");
            AddRow(grid, "61");
            AddRow(grid, "15");
            AddColumn(grid, "7");
            AddColumn(grid, "161");
            AddColumn(grid, "7");

            // 写真選択ボタン
            var selectButton = new HighlightButton
            {
                CornerRadius = 5,
                BackgroundColor = AppColors.ButtonBackgroundWhite
            };
            PlaceInCell(selectButton, 0, 3);
            // The lookup searches name scopes starting from the button, then the grid, then
            // parentValues, so the command comes from the BindingContext of the element named
            // "main" rather than from the cell item.
            var selectSource = FindReference("main", selectButton, grid);
            selectButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.SelectImageCommand", source: selectSource));
            // "." passes the cell's own item to SelectImageCommand, telling it which photo was
            // tapped.
            selectButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            grid.Children.Add(selectButton);

            // 写真
            var image = new Image
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            PlaceInCell(image, 0, 3);
            image.SetBinding(Image.SourceProperty, new Binding("Image"));
            image.Aspect = Aspect.AspectFit;
            // Input transparency lets taps on the photo reach the select button drawn beneath it.
            image.InputTransparent = true;
            grid.Children.Add(image);

            // 選択時の網掛け
            var selectBox = new BoxView
            {
                CornerRadius = new CornerRadius(5d),
                InputTransparent = true,
                IsVisible = true,
                Opacity = 0.2,
                Color = AppColors.SelectBoxViewColorBlack
            };
            PlaceInCell(selectBox, 0, 3);
            // Hiding works through opacity rather than IsVisible, so the shade keeps its place in
            // the layout and, being input transparent, never blocks taps.
            selectBox.Triggers.Add(CreateHideWhenNotSelectedTrigger(typeof(BoxView)));
            grid.Children.Add(selectBox);

            // 選択済みマーク
            var selectedMark = new Image
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            PlaceInCell(selectedMark, 0, 3);
            selectedMark.SetBinding(Image.SourceProperty, new Binding("ImageSelected"));
            // Both sizes pass through DynamicSize with the mark as target object rather than being
            // set as fixed numbers.
            selectedMark.SetValue(VisualElement.HeightRequestProperty, ProvideSize("26", VisualElement.HeightRequestProperty, selectedMark, grid));
            selectedMark.SetValue(VisualElement.WidthRequestProperty, ProvideSize("26", VisualElement.WidthRequestProperty, selectedMark, grid));
            selectedMark.IsVisible = true;
            selectedMark.InputTransparent = true;
            selectedMark.Opacity = 1d;
            selectedMark.SetValue(View.MarginProperty, ProvideSize("0,0,8,9", View.MarginProperty, selectedMark, grid));
            selectedMark.Triggers.Add(CreateHideWhenNotSelectedTrigger(typeof(Image)));
            grid.Children.Add(selectedMark);

            // 写真追加ボタン
            var addButton = new HighlightButton
            {
                CornerRadius = 5,
                BackgroundColor = AppColors.ButtonBackgroundWhite
            };
            PlaceInCell(addButton, 0, 3);
            var addSource = FindReference("main", addButton, grid);
            addButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddImageCommand", source: addSource));
            // Because it is added after the select controls, this button is drawn over them, and
            // while IsAdd is true it takes the taps in this cell.
            addButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsAdd"));
            grid.Children.Add(addButton);

            // 写真追加アイコン
            var addIcon = new Image
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                Source = ImageSource.FromFile("icon_add")
            };
            // Rows 1–2 span 51 + 61 = 112; the icon sits at the top of that span and the label at
            // its bottom, raised by a bottom margin of 33.
            PlaceInCell(addIcon, 1, 2);
            addIcon.SetValue(VisualElement.HeightRequestProperty, ProvideSize("51", VisualElement.HeightRequestProperty, addIcon, grid));
            addIcon.SetValue(VisualElement.WidthRequestProperty, ProvideSize("51", VisualElement.WidthRequestProperty, addIcon, grid));
            addIcon.SetValue(VisualElement.StyleProperty, ProvideStyle("AddStyle", addIcon, grid));
            grid.Children.Add(addIcon);

            // 写真追加ラベル
            var addLabel = new Label
            {
                Text = AppResources.AddImage,
                TextColor = AppColors.TextColorBlue
            };
            PlaceInCell(addLabel, 1, 2);
            addLabel.SetValue(Label.FontSizeProperty, ProvideSize("14", Label.FontSizeProperty, addLabel, grid));
            addLabel.SetValue(View.MarginProperty, ProvideSize("0,0,0,33", View.MarginProperty, addLabel, grid));
            addLabel.VerticalOptions = LayoutOptions.EndAndExpand;
            addLabel.SetValue(VisualElement.StyleProperty, ProvideStyle("AddStyle", addLabel, grid));
            grid.Children.Add(addLabel);

            return grid;
        }

        private void AddRow(Grid grid, string height)
        {
            var row = new RowDefinition();
            // The string height is converted by the DynamicSize extension with the row itself as
            // the target object.
            row.SetValue(RowDefinition.HeightProperty, ProvideSize(height, RowDefinition.HeightProperty, row, grid));
            grid.RowDefinitions.Add(row);
        }

        private void AddColumn(Grid grid, string width)
        {
            var column = new ColumnDefinition();
            column.SetValue(ColumnDefinition.WidthProperty, ProvideSize(width, ColumnDefinition.WidthProperty, column, grid));
            grid.ColumnDefinitions.Add(column);
        }

        /// <summary>
        /// Every child goes in column 1, between the two side columns; only the row and span vary.
        /// </summary>
        private static void PlaceInCell(BindableObject view, int row, int rowSpan)
        {
            Grid.SetRow(view, row);
            Grid.SetRowSpan(view, rowSpan);
            Grid.SetColumn(view, 1);
        }

        private static DataTrigger CreateHideWhenNotSelectedTrigger(Type targetType)
        {
            // Value is the string "False", so the setter applies when the bound IsVisibleSelectBv
            // compares equal to it.
            var trigger = new DataTrigger(targetType)
            {
                Binding = new Binding("IsVisibleSelectBv"),
                Value = "False"
            };
            trigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0d });
            return trigger;
        }

        private object ProvideSize(string value, BindableProperty property, BindableObject target, Grid grid)
        {
            return ProvideValue(new DynamicSize { Value = value }, property, target, grid);
        }

        private object ProvideStyle(string key, BindableObject target, Grid grid)
        {
            // Target and grid are not used; the style comes straight from the page's resource
            // dictionary.
            return root.Resources[key];
        }

        private object FindReference(string name, BindableObject target, Grid grid)
        {
            // No target property is passed, since a reference lookup only needs the parent chain.
            return ProvideValue(new ReferenceExtension { Name = name }, null, target, grid);
        }

        private object ProvideValue(IMarkupExtension extension, object targetProperty, params object[] targets)
        {
            // The element comes first, so it becomes TargetObject; for example, (selectButton,
            // grid) plus parentValues yields [selectButton, grid, …parentValues].
            var parents = targets.Concat(parentValues).ToArray();
            return extension.ProvideValue(new MarkupValueTarget(parents, targetProperty));
        }

        private sealed class MarkupValueTarget : IServiceProvider, IProvideValueTarget, IReferenceProvider
        {
            private readonly object[] _parents;

            public MarkupValueTarget(object[] parents, object targetProperty)
            {
                _parents = parents;
                TargetProperty = targetProperty;
            }

            /// <summary>
            /// With an empty parent chain there is no target object, and null is returned.
            /// </summary>
            public object TargetObject => _parents.Length > 0 ? _parents[0] : null;

            public object TargetProperty { get; }

            public IEnumerable<object> ParentObjects => _parents;

            public object GetService(Type serviceType)
            {
                // Only these two services are provided; any other service an extension asks for
                // resolves to null.
                return serviceType == typeof(IProvideValueTarget) || serviceType == typeof(IReferenceProvider) ? this : null;
            }

            /// <summary>
            /// The first non-null match in parent order wins, so a name in a nearer scope hides the
            /// same name in a farther one.
            /// </summary>
            public object FindByName(string name) => _parents.OfType<BindableObject>().Select(e => NameScope.GetNameScope(e)?.FindByName(name)).FirstOrDefault(x => x != null);
        }
    }
}
