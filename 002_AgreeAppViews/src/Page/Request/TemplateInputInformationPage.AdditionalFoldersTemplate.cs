/*
 * Builds, in code, the visual tree for one row of the additional-folders list: a grid holding a
 * folder picker, a dropdown arrow drawn over it, a delete icon with a transparent tap layer on
 * top, and an error label for duplicate folders. LoadDataTemplate creates every element first,
 * gives the grid its own name scope, then configures each element and adds it to the grid. The
 * order of adding sets which sibling draws on top. Size values written as strings pass through
 * ProvideDynamicSize, which runs the DynamicSize markup extension with a small service provider
 * that reports the target object and property. Bindings resolve against the row's own binding
 * context, except the delete command, which is read from the enclosing page's binding context.
 */
using System;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Converter;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace AgreeApp.Views.Page.Request;

public partial class TemplateInputInformationPage : PageBase
{
    private sealed partial class AdditionalFoldersTemplateLoader
    {
        /// <summary>
        /// Each call builds a new, independent tree and returns its root Grid as object, so every
        /// row gets its own elements, effects and name scope.
        /// </summary>
        internal object LoadDataTemplate()
        {
            RowDefinition rowDefinition = new RowDefinition();
            RowDefinition rowDefinition2 = new RowDefinition();
            RowDefinition rowDefinition3 = new RowDefinition();
            RowDefinition rowDefinition4 = new RowDefinition();
            ColumnDefinition columnDefinition = new ColumnDefinition();
            ColumnDefinition columnDefinition2 = new ColumnDefinition();
            BorderPicker folderPicker = new BorderPicker();
            Image dropdownImage = new Image();
            Image image = new Image();
            ContentView deleteButtonView = new ContentView();
            TouchEffect touchEffect = new TouchEffect();
            BoxView boxView = new BoxView();
            Label duplicateErrorLabel = new Label();
            Grid grid = new Grid();

            // A fresh name scope per call lets every row register the same name
            // "boxTapButtonDeleteFolder" without clashing with other rows.
            NameScope childNamescope = new NameScope();
            NameScope.SetNameScope(grid, childNamescope);
            ((INameScope)childNamescope).RegisterName("boxTapButtonDeleteFolder", boxView);
            // The null-coalescing assignment only sets StyleId when nothing has set it yet.
            boxView.StyleId ??= "boxTapButtonDeleteFolder";

            grid.SetDynamicResource(VisualElement.StyleProperty, "baseGridStyle");
            grid.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Fill);
            grid.SetValue(View.VerticalOptionsProperty, LayoutOptions.Fill);
            grid.SetValue(Grid.RowSpacingProperty, 0.0);
            grid.SetValue(Grid.ColumnSpacingProperty, 0.0);
            // Row 0 (Auto) holds the picker, arrow and delete button, row 1 is a gap sized from
            // "7", row 2 (Auto) holds the error label, and row 3 is a trailing gap sized from "8".
            rowDefinition.SetValue(RowDefinition.HeightProperty, GridLength.Auto);
            grid.RowDefinitions.Add(rowDefinition);
            rowDefinition2.SetValue(RowDefinition.HeightProperty, ProvideDynamicSize("7", rowDefinition2, RowDefinition.HeightProperty));
            grid.RowDefinitions.Add(rowDefinition2);
            rowDefinition3.SetValue(RowDefinition.HeightProperty, GridLength.Auto);
            grid.RowDefinitions.Add(rowDefinition3);
            rowDefinition4.SetValue(RowDefinition.HeightProperty, ProvideDynamicSize("8", rowDefinition4, RowDefinition.HeightProperty));
            grid.RowDefinitions.Add(rowDefinition4);
            // Column 0 takes all remaining width. Column 1 is sized from "35", the same value as
            // the delete button's width request, so the button fits its column.
            columnDefinition.SetValue(ColumnDefinition.WidthProperty, GridLength.Star);
            grid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition2.SetValue(ColumnDefinition.WidthProperty, ProvideDynamicSize("35", columnDefinition2, ColumnDefinition.WidthProperty));
            grid.ColumnDefinitions.Add(columnDefinition2);

            // The picker is added first, so the arrow image placed in the same cell afterwards
            // draws above it.
            folderPicker.SetValue(Grid.RowProperty, 0);
            folderPicker.SetValue(Grid.ColumnProperty, 0);
            folderPicker.SetDynamicResource(VisualElement.StyleProperty, "basePickerStyle");
            folderPicker.SetValue(VisualElement.HeightRequestProperty, ProvideDynamicSize("46", folderPicker, VisualElement.HeightRequestProperty));
            folderPicker.SetValue(BorderPicker.CornerRadiusProperty, 5);
            // The inverse converter turns IsDuplicated=true into IsBorderLess=false, so the border
            // appears only for a duplicate. Its width and color come from the row's BorderWidth
            // and BorderColor.
            folderPicker.SetBinding(BorderPicker.IsBorderLessProperty, new Binding("IsDuplicated", converter: InverseBooleanConverter.Instance));
            folderPicker.SetBinding(BorderPicker.BorderWidthProperty, new Binding("BorderWidth"));
            folderPicker.SetBinding(BorderPicker.BorderColorProperty, new Binding("BorderColor"));
            // Items come from ListFolders. Picker.SelectedItem binds two-way by default, so
            // choosing a folder writes back to SelectedFolder.
            folderPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("ListFolders"));
            folderPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedFolder"));
            // Each folder object is shown in the list by its FolderName property.
            folderPicker.ItemDisplayBinding = new Binding("FolderName");
            folderPicker.SetValue(VisualElement.BackgroundColorProperty, Styles.Colors.GridBackgroundWhite);
            folderPicker.Effects.Add(new LocalizedPickerEffect());
            // This TouchEffect is a separate instance from the touchEffect local, which goes to
            // boxView, because each element gets its own effect object.
            folderPicker.Effects.Add(new TouchEffect());
            grid.Children.Add(folderPicker);

            // The arrow shares the picker's cell and sits at its right end.
            dropdownImage.SetValue(Grid.RowProperty, 0);
            dropdownImage.SetValue(Grid.ColumnProperty, 0);
            dropdownImage.SetValue(VisualElement.BackgroundColorProperty, Colors.Transparent);
            // Input transparency lets taps on the arrow reach the picker underneath.
            dropdownImage.SetValue(VisualElement.InputTransparentProperty, true);
            dropdownImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            dropdownImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
            dropdownImage.SetValue(Image.SourceProperty, ImageSource.FromFile("dropdown"));
            dropdownImage.SetValue(Image.AspectProperty, Aspect.AspectFit);
            dropdownImage.SetValue(VisualElement.WidthRequestProperty, ProvideDynamicSize("19", dropdownImage, VisualElement.WidthRequestProperty));
            dropdownImage.SetValue(VisualElement.HeightRequestProperty, ProvideDynamicSize("11", dropdownImage, VisualElement.HeightRequestProperty));
            dropdownImage.SetValue(View.MarginProperty, ProvideDynamicSize("0,0,10,0", dropdownImage, View.MarginProperty));
            grid.Children.Add(dropdownImage);

            // The delete button fills column 1. Its height request "46" matches the picker's, so
            // both line up in row 0.
            deleteButtonView.SetValue(Grid.RowProperty, 0);
            deleteButtonView.SetValue(Grid.ColumnProperty, 1);
            deleteButtonView.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
            deleteButtonView.SetValue(View.VerticalOptionsProperty, LayoutOptions.Fill);
            deleteButtonView.SetValue(VisualElement.WidthRequestProperty, ProvideDynamicSize("35", deleteButtonView, VisualElement.WidthRequestProperty));
            deleteButtonView.SetValue(VisualElement.HeightRequestProperty, ProvideDynamicSize("46", deleteButtonView, VisualElement.HeightRequestProperty));
            deleteButtonView.SetValue(ContentView.PaddingProperty, ProvideDynamicSize("16, 0, 5, 0", deleteButtonView, ContentView.PaddingProperty));
            deleteButtonView.SetValue(VisualElement.BackgroundColorProperty, Colors.Transparent);
            image.SetValue(Image.SourceProperty, ImageSource.FromFile("ic_close_red"));
            image.SetValue(VisualElement.WidthRequestProperty, ProvideDynamicSize("14", image, VisualElement.WidthRequestProperty));
            image.SetValue(VisualElement.HeightRequestProperty, ProvideDynamicSize("14", image, VisualElement.HeightRequestProperty));
            image.SetValue(Image.AspectProperty, Aspect.AspectFit);
            image.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            image.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            // The icon's opacity follows boxView's opacity, so any opacity change the touch effect
            // makes on the tap layer also shows on the visible icon.
            image.SetBinding(VisualElement.OpacityProperty, new Binding("Opacity", source: boxView));
            deleteButtonView.SetValue(ContentView.ContentProperty, image);
            grid.Children.Add(deleteButtonView);

            // boxView is added after deleteButtonView in the same cell, so it lies on top and
            // receives the taps. Its transparent color keeps the icon visible.
            boxView.SetValue(Grid.RowProperty, 0);
            boxView.SetValue(Grid.ColumnProperty, 1);
            boxView.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Fill);
            boxView.SetValue(View.VerticalOptionsProperty, LayoutOptions.Fill);
            boxView.SetValue(BoxView.CornerRadiusProperty, new CornerRadius(0.0));
            // The row's binding context is a folder item, so the command is found by walking up to
            // the TemplateInputInformationPage ancestor and reading DeleteFolderCommand from that
            // page's BindingContext.
            boxView.SetBinding(TouchEffect.CommandProperty, new Binding(
                "BindingContext.DeleteFolderCommand",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(TemplateInputInformationPage))));
            // The path "." passes the row's own item as the parameter, which tells the command
            // which folder to delete.
            boxView.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
            boxView.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
            boxView.SetValue(BoxView.ColorProperty, Colors.Transparent);
            // This attaches the touchEffect created at the start, which carries the command and
            // highlight settings set above.
            boxView.Effects.Add(touchEffect);
            grid.Children.Add(boxView);

            // The label spans both columns of row 2 and is visible only while IsDuplicated is
            // true. Its text is a fixed resource string rather than a binding.
            duplicateErrorLabel.SetValue(Grid.RowProperty, 2);
            duplicateErrorLabel.SetValue(Grid.ColumnProperty, 0);
            duplicateErrorLabel.SetValue(Grid.ColumnSpanProperty, 2);
            duplicateErrorLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            duplicateErrorLabel.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
            duplicateErrorLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
            duplicateErrorLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
            duplicateErrorLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDuplicated"));
            duplicateErrorLabel.SetValue(Label.FontSizeProperty, ProvideDynamicSize("12", duplicateErrorLabel, Label.FontSizeProperty));
            duplicateErrorLabel.SetValue(Label.TextColorProperty, Styles.Colors.TextColorRed);
            duplicateErrorLabel.SetValue(Label.TextProperty, AppResources.InputInformation_ErrorSelectDulicateFolder);
            grid.Children.Add(duplicateErrorLabel);
            return grid;
        }

        /// <summary>
        /// For example, "46" with folderPicker and HeightRequestProperty goes into a DynamicSize,
        /// is resolved against that target, and the result goes straight into SetValue. The value
        /// returned must therefore suit the property's type.
        /// </summary>
        private static object ProvideDynamicSize(string value, BindableObject target, BindableProperty property)
        {
            DynamicSize dynamicSize = new DynamicSize();
            dynamicSize.Value = value;
            return ((IMarkupExtension)dynamicSize).ProvideValue(new ValueTargetProvider(target, property));
        }

        /// <summary>
        /// A minimal provider that answers only the IProvideValueTarget service, which is enough to
        /// tell the extension which object and property it is filling.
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
                // It returns itself for IProvideValueTarget and null for any other service type,
                // so an extension that asks for another service receives null.
                return serviceType == typeof(IProvideValueTarget) ? this : null;
            }
        }
    }
}
