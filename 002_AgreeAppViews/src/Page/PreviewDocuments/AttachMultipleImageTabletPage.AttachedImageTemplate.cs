/*
 * Builds, in code, the data template for one image tile on the tablet page where several images
 * are attached. Each tile is a three-by-three grid with these layers from bottom to top: a
 * full-size select button, the bound image, a dimming box and a check mark that fade out with
 * IsVisibleSelectBv, and an add button with icon and label shown by IsAdd. Button commands bind
 * through the page to its own binding context, while the other bindings read the tile's item.
 * Sizes pass through SetSize and styles through FindStaticResource.
 */
using System;
using System.Collections.Generic;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using View = Microsoft.Maui.Controls.View;

namespace AgreeApp.Views.Page.PreviewDocuments;

/// <summary>
/// 프리뷰 문서 - 다수의 이미지 첨부 페이지(Tablet)
/// </summary>
public partial class AttachMultipleImageTabletPage : PageBase
{
    /// <summary>
    /// Returns the page itself, so template bindings can use it as their source instead of the
    /// tile's item.
    /// </summary>
    private AttachMultipleImageTabletPage main => this;

    /// <summary>Makes one image tile of the page's template.</summary>
    private sealed class AttachedImageTemplateScope
    {
        internal object[] parentValues;
        internal AttachMultipleImageTabletPage root;

        /// <summary>
        /// Builds a new template from root each call and returns its content, so root must be set
        /// first or this throws a NullReferenceException.
        /// </summary>
        internal object LoadDataTemplate() => root.LoadDataTemplate().CreateContent();
    }

    /// <summary>
    /// The factory runs once per item, so every tile gets its own control instances and no tiles
    /// share controls.
    /// </summary>
    DataTemplate LoadDataTemplate() => new DataTemplate(() =>
    {
        var grid = new Grid()
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            Padding = new(0),
            RowSpacing = 0,
            ColumnSpacing = 0,
        };

        // Rows add up to 34+51+61 = 146 and columns to 8+146+8 = 162, before DynamicSize turns the
        // strings into values.
        var firstRow = new RowDefinition();
        SetSize(firstRow, RowDefinition.HeightProperty, "34");
        grid.RowDefinitions.Add(firstRow);

        var secondRow = new RowDefinition();
        SetSize(secondRow, RowDefinition.HeightProperty, "51");
        grid.RowDefinitions.Add(secondRow);

        var thirdRow = new RowDefinition();
        SetSize(thirdRow, RowDefinition.HeightProperty, "61");
        grid.RowDefinitions.Add(thirdRow);

        var firstColumn = new ColumnDefinition();
        SetSize(firstColumn, ColumnDefinition.WidthProperty, "8");
        grid.ColumnDefinitions.Add(firstColumn);

        var secondColumn = new ColumnDefinition();
        SetSize(secondColumn, ColumnDefinition.WidthProperty, "146");
        grid.ColumnDefinitions.Add(secondColumn);

        var thirdColumn = new ColumnDefinition();
        SetSize(thirdColumn, ColumnDefinition.WidthProperty, "8");
        grid.ColumnDefinitions.Add(thirdColumn);

        // As the first child it lies under every later element, and those elements are
        // InputTransparent so taps still reach it.
        var selectButton = new HighlightButton()
        {
            CornerRadius = 5,
            BackgroundColor = Styles.Colors.ButtonBackgroundWhite,
        };
        Grid.SetRow(selectButton, 0);
        Grid.SetRowSpan(selectButton, 3);
        Grid.SetColumn(selectButton, 0);
        Grid.SetColumnSpan(selectButton, 3);
        // The tile's BindingContext is its item, so the command is looked up on the page's
        // BindingContext. The parameter "." passes the tapped item.
        selectButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.SelectImageCommand", source: main));
        selectButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
        grid.Children.Add(selectButton);

        var image = new Image()
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Aspect = Aspect.AspectFit,
            InputTransparent = true,
        };
        Grid.SetRow(image, 0);
        Grid.SetRowSpan(image, 3);
        Grid.SetColumn(image, 1);
        // Only the middle column, which leaves the two 8-wide gutters empty beside the picture.
        image.SetBinding(Image.SourceProperty, new Binding("Image"));
        grid.Children.Add(image);

        var selectBox = new BoxView()
        {
            CornerRadius = new CornerRadius(5),
            InputTransparent = true,
            IsVisible = true,
            Opacity = 0.2,
            Color = Styles.Colors.SelectBoxViewColorBlack,
        };
        Grid.SetRow(selectBox, 0);
        Grid.SetRowSpan(selectBox, 3);
        Grid.SetColumn(selectBox, 0);
        Grid.SetColumnSpan(selectBox, 3);
        // When IsVisibleSelectBv matches "False", only the opacity drops to 0, so IsVisible stays
        // true and the box keeps its place in the layout.
        selectBox.Triggers.Add(new DataTrigger(typeof(BoxView))
        {
            Binding = new Binding("IsVisibleSelectBv"),
            Value = "False",
            Setters =
            {
                new Setter()
                {
                    Property = VisualElement.OpacityProperty,
                    Value = 0d,
                }
            }
        });
        grid.Children.Add(selectBox);

        // A 26 by 26 mark pushed to the bottom right, with its margin leaving 8 to the right and 9
        // below.
        var selectedImage = new Image()
        {
            VerticalOptions = LayoutOptions.EndAndExpand,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            IsVisible = true,
            Opacity = 1,
            InputTransparent = true,
        };
        Grid.SetRow(selectedImage, 0);
        Grid.SetRowSpan(selectedImage, 3);
        Grid.SetColumn(selectedImage, 1);
        selectedImage.SetBinding(Image.SourceProperty, new Binding("ImageSelected"));
        SetSize(selectedImage, VisualElement.HeightRequestProperty, "26");
        SetSize(selectedImage, VisualElement.WidthRequestProperty, "26");
        SetSize(selectedImage, View.MarginProperty, "0,0,8,9");
        // Same rule as the dimming box, so the check mark and the box appear and disappear
        // together.
        selectedImage.Triggers.Add(new DataTrigger(typeof(Image))
        {
            Binding = new Binding("IsVisibleSelectBv"),
            Value = "False",
            Setters =
            {
                new Setter()
                {
                    Property = VisualElement.OpacityProperty,
                    Value = 0d,
                }
            }
        });
        grid.Children.Add(selectedImage);

        // Added after the other layers so it lies on top and takes taps while IsAdd is true. When
        // IsAdd is false it is hidden and taps fall to the select button.
        var addButton = new HighlightButton()
        {
            CornerRadius = 5,
            BackgroundColor = Styles.Colors.ButtonBackgroundWhite,
        };
        Grid.SetRow(addButton, 0);
        Grid.SetRowSpan(addButton, 3);
        Grid.SetColumn(addButton, 0);
        Grid.SetColumnSpan(addButton, 3);
        addButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.AddImageCommand", source: main));
        addButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsAdd"));
        grid.Children.Add(addButton);

        var addIcon = new Image
        {
            VerticalOptions = LayoutOptions.StartAndExpand,
            Source = ImageSource.FromFile("icon_add"),
        };
        // Icon and label share rows 1 and 2: the icon sits at the start of that span, and the
        // label sits at its end, lifted by a bottom margin of 30.
        Grid.SetRow(addIcon, 1);
        Grid.SetRowSpan(addIcon, 2);
        Grid.SetColumn(addIcon, 1);
        SetSize(addIcon, VisualElement.HeightRequestProperty, "51");
        SetSize(addIcon, VisualElement.WidthRequestProperty, "51");
        // Throws KeyNotFoundException while the template is built if AddStyle exists in neither
        // dictionary.
        addIcon.SetValue(VisualElement.StyleProperty, FindStaticResource("AddStyle"));
        grid.Children.Add(addIcon);

        var addLabel = new Label()
        {
            Text = AppResources.AddImage,
            TextColor = Styles.Colors.TextColorBlue,
            VerticalOptions = LayoutOptions.EndAndExpand,
        };
        Grid.SetRow(addLabel, 1);
        Grid.SetRowSpan(addLabel, 2);
        Grid.SetColumn(addLabel, 1);
        SetSize(addLabel, Label.FontSizeProperty, "14");
        SetSize(addLabel, View.MarginProperty, "0,0,0,30");
        addLabel.SetValue(VisualElement.StyleProperty, FindStaticResource("AddStyle"));
        grid.Children.Add(addLabel);

        return grid;
    });

    /// <summary>
    /// Gives DynamicSize the raw string, then calls ProvideValue with a provider that names the
    /// target and the property. The result is set straight onto the property.
    /// </summary>
    static void SetSize(BindableObject target, BindableProperty property, string value)
    {
        var size = new DynamicSize()
        {
            Value = value
        };
        target.SetValue(property, ((IMarkupExtension)size).ProvideValue(new SizeTargetProvider(target, property)));
    }

    /// <summary>
    /// Looks in the page's resources first, then the application's. When neither has the key, or
    /// Application.Current is null, it throws.
    /// </summary>
    object FindStaticResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;

        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;

        throw new KeyNotFoundException($"StaticResource not found for key {key}");
    }

    /// <summary>
    /// A minimal provider that gives the markup extension its target object and property.
    /// </summary>
    sealed class SizeTargetProvider : IServiceProvider, IProvideValueTarget
    {
        public SizeTargetProvider(object targetObject, object targetProperty)
        {
            TargetObject = targetObject;
            TargetProperty = targetProperty;
        }

        public object TargetObject { get; }

        public object TargetProperty { get; }

        /// <summary>
        /// Answers only IProvideValueTarget and returns null for any other service.
        /// </summary>
        public object GetService(Type serviceType) => serviceType == typeof(IProvideValueTarget) ? this : null;
    }
}
