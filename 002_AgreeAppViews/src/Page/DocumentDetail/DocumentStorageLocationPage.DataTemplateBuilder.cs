/*
 * Builds, entirely in code, the element tree for one folder row: a picker stacked over a rounded
 * background, a dropdown arrow, a delete tap area with its icon, a separator and a duplicate-error
 * label. Each visual state follows bindings on the row's binding context, such as IsLayoutFull,
 * IsInActive and IsDuplicated, while the delete command comes from the element named "self".
 * FindResource and FindReference search parentValues in order before any fallback. WithSize runs a
 * DynamicSize extension through ValueTargetProvider, which answers only IProvideValueTarget.
 */
using System;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Markup.Converter;
using AgreeApp.Views.Page.Bases;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace AgreeApp.Views.Page.DocumentDetail;
public partial class DocumentStorageLocationPage : PageBase
{
    private sealed partial class DataTemplateBuilder
    {
        /// <summary>
        /// Each call creates a new Grid with its own name scope, so every row gets separate
        /// elements and bindings; the result is returned as object.
        /// </summary>
        internal object LoadDataTemplate()
        {
            // Row 0 holds the picker stack and row 2 the error label; rows 1 and 3 are spacers
            // whose heights come from WithSize with "7" and "8". Column 0 takes the remaining
            // width, and column 1, sized from "30", hosts the delete control.
            var grid = new Grid
            {
                Style = FindResource("baseGridStyle") as Style,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                RowSpacing = 0,
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition{Height = GridLength.Auto},
                    WithSize(new RowDefinition(), RowDefinition.HeightProperty, "7"),
                    new RowDefinition{Height = GridLength.Auto},
                    WithSize(new RowDefinition(), RowDefinition.HeightProperty, "8"),
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition{Width = GridLength.Star},
                    WithSize(new ColumnDefinition(), ColumnDefinition.WidthProperty, "30"),
                },
            };
            // Attaching a fresh scope to this grid keeps the "boxTapButtonDeleteFolder"
            // registration local to this row rather than shared with other rows.
            var nameScope = new Microsoft.Maui.Controls.Internals.NameScope();
            Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(grid, nameScope);

            // The background, picker and dropdown arrow all sit in row 0, column 0, and draw on
            // top of each other in the order they are added to Children.
            var background = new ContentView
            {
                Style = FindResource("baseBoxStyle") as Style,
                Triggers =
                {
                    new DataTrigger(typeof(ContentView))
                    {
                        // The trigger compares the bound value with the string "True". When it
                        // matches, the element spans both columns and fills the space the hidden
                        // delete controls would otherwise use.
                        Binding = new Binding("IsLayoutFull"),
                        Value = "True",
                        Setters =
                        {
                            new Setter {Property = Grid.ColumnSpanProperty, Value = 2}
                        }
                    },
                },
                Effects =
                {
                    new RoundEffect(),
                }
            };
            Grid.SetRow(background, 0);
            Grid.SetColumn(background, 0);
            // The float 5f sets the corner radius that RoundEffect reads.
            background.SetValue(RoundEffect.CornerRadiusProperty, 5f);

            // Each item in ListFolders is shown by its FolderName property.
            var folderPicker = new BorderPicker
            {
                Style = FindResource("basePickerStyle") as Style,
                ItemDisplayBinding = new Binding("FolderName"),
                Triggers =
                {
                    new DataTrigger(typeof(BorderPicker))
                    {
                        Binding = new Binding("IsLayoutFull"),
                        Value = "True",
                        Setters =
                        {
                            new Setter {Property = Grid.ColumnSpanProperty, Value = 2}
                        }
                    },
                },
                Effects =
                {
                    new LocalizedPickerEffect(),
                    new TouchEffect(),
                }
            };
            Grid.SetRow(folderPicker, 0);
            Grid.SetColumn(folderPicker, 0);
            WithSize(folderPicker, VisualElement.HeightRequestProperty, "46");
            folderPicker.SetValue(BorderPicker.CornerRadiusProperty, 5);
            // IsBorderLess is the inverse of IsDuplicated, so only a duplicated row draws the
            // bound BorderWidth and BorderColor.
            folderPicker.SetBinding(BorderPicker.IsBorderLessProperty, new Binding("IsDuplicated", converter: InverseBooleanConverter.Instance));
            // An inactive row is both disabled and input-transparent, so taps pass through the
            // picker to the elements beneath it.
            folderPicker.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsInActive", converter: InverseBooleanConverter.Instance));
            folderPicker.SetBinding(VisualElement.InputTransparentProperty, new Binding("IsInActive"));
            folderPicker.SetBinding(BorderPicker.BorderWidthProperty, new Binding("BorderWidth"));
            folderPicker.SetBinding(BorderPicker.BorderColorProperty, new Binding("BorderColor"));
            folderPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("ListFolders"));
            folderPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedFolder"));

            // Spans both columns and is shown only while IsInActive is true, which is when the
            // picker is disabled and the arrow is hidden.
            var separator = new ContentView
            {
                Style = FindResource("baseLineSeparator") as Style,
            };
            Grid.SetRow(separator, 0);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 2);
            separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsInActive"));

            // Input-transparent so that a tap on the arrow still reaches the picker underneath it.
            var dropdownImage = new Image
            {
                Source = ImageSource.FromFile("dropdown"),
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true,
                Triggers =
                {
                    new DataTrigger(typeof(Image))
                    {
                        Binding = new Binding("IsLayoutFull"),
                        Value = "True",
                        Setters =
                        {
                            new Setter {Property = Grid.ColumnSpanProperty, Value = 2}
                        }
                    },
                },
            };
            Grid.SetRow(dropdownImage, 0);
            Grid.SetColumn(dropdownImage, 0);
            WithSize(dropdownImage, VisualElement.WidthRequestProperty, "19");
            WithSize(dropdownImage, VisualElement.HeightRequestProperty, "11");
            dropdownImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsInActive", converter: InverseBooleanConverter.Instance));
            WithSize(dropdownImage, VisualElement.TranslationYProperty, "3");
            // The margin string "0, 0, 14, 0" is handed to DynamicSize unchanged, like the numeric
            // sizes.
            WithSize(dropdownImage, View.MarginProperty, "0, 0, 14, 0");

            // A transparent tap target in column 1; TouchEffect supplies the command and the
            // highlight. It is registered in the row's scope under the same name as its StyleId.
            var deleteFolderButton = new ContentView
            {
                StyleId = "boxTapButtonDeleteFolder",
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent,
                Triggers =
                {
                    new DataTrigger(typeof(ContentView))
                    {
                        // Hidden under the same condition that makes the column 0 elements span
                        // into column 1.
                        Binding = new Binding("IsLayoutFull"),
                        Value = "True",
                        Setters =
                        {
                            new Setter {Property = VisualElement.IsVisibleProperty, Value = false},
                        }
                    },
                },
                Effects =
                {
                    new TouchEffect(),
                },
            };
            ((Microsoft.Maui.Controls.Internals.INameScope)nameScope).RegisterName("boxTapButtonDeleteFolder", deleteFolderButton);

            // Input-transparent so touches fall through to deleteFolderButton, which is added
            // after it and therefore lies on top.
            var deleteImage = new Image
            {
                Source = ImageSource.FromFile("ic_close_red"),
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                InputTransparent = true,
                Triggers =
                {
                    new DataTrigger(typeof(Image))
                    {
                        Binding = new Binding("IsLayoutFull"),
                        Value = "True",
                        Setters =
                        {
                            new Setter {Property = VisualElement.IsVisibleProperty, Value = false},
                        }
                    },
                },
            };
            Grid.SetRow(deleteImage, 0);
            Grid.SetColumn(deleteImage, 1);
            WithSize(deleteImage, VisualElement.WidthRequestProperty, "14");
            WithSize(deleteImage, VisualElement.HeightRequestProperty, "14");
            // The icon copies the transparent button's Opacity, so any opacity change made to the
            // button, such as the TouchEffect highlight, shows on the visible icon.
            deleteImage.SetBinding(VisualElement.OpacityProperty, new Binding("Opacity", source: deleteFolderButton));
            WithSize(deleteImage, VisualElement.TranslationYProperty, "2");

            Grid.SetRow(deleteFolderButton, 0);
            Grid.SetColumn(deleteFolderButton, 1);
            // The command is read from the BindingContext of the element found as "self", not from
            // the row item. The parameter "." passes the row item itself, so the command learns
            // which folder to delete.
            deleteFolderButton.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.DeleteFolderCommand", source: FindReference("self")));
            deleteFolderButton.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
            deleteFolderButton.SetValue(TouchEffect.IsHighlightOpacityProperty, true);

            // The text is fixed from AppResources, and only its visibility is bound to
            // IsDuplicated.
            var duplicateErrorLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = AgreeApp.Views.Styles.Colors.TextColorRed,
                Text = AppResources.InputInformation_ErrorSelectDulicateFolder
            };
            Grid.SetRow(duplicateErrorLabel, 2);
            Grid.SetColumn(duplicateErrorLabel, 0);
            Grid.SetColumnSpan(duplicateErrorLabel, 2);
            duplicateErrorLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDuplicated"));
            WithSize(duplicateErrorLabel, Label.FontSizeProperty, "12");

            // The order of adding sets which element draws on top inside a shared cell. The picker
            // is above the background, the arrow above the picker, and the button above the delete
            // icon.
            grid.Children.Add(background);
            grid.Children.Add(folderPicker);
            grid.Children.Add(separator);
            grid.Children.Add(dropdownImage);
            grid.Children.Add(deleteImage);
            grid.Children.Add(deleteFolderButton);
            grid.Children.Add(duplicateErrorLabel);
            return grid;
        }

        /// <summary>
        /// Wraps the size string in a DynamicSize, calls ProvideValue with a provider that names
        /// this target and property, and stores the result with SetValue. It returns the target so
        /// it can be used inline, as in the RowDefinitions initializer.
        /// </summary>
        private static T WithSize<T>(T target, BindableProperty property, string size) where T : BindableObject
        {
            var dynamicSize = new DynamicSize { Value = size };
            target.SetValue(property, ((IMarkupExtension)dynamicSize).ProvideValue(new ValueTargetProvider(target, property)));
            return target;
        }

        /// <summary>
        /// Returns the first match found in the Resources of a VisualElement in parentValues;
        /// entries that are not VisualElements are skipped. Callers cast the result with "as
        /// Style", so a missing key or a non-Style value leaves Style null.
        /// </summary>
        private object FindResource(string key)
        {
            foreach (var parent in parentValues)
            {
                if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
                {
                    return value;
                }
            }
            // Falls back to the application resources when no parent has the key, and returns null
            // when Application.Current is not set.
            return Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue) ? appValue : null;
        }

        /// <summary>
        /// Checks each Element in parentValues in order with FindByName and returns the first hit,
        /// or null when no parent knows the name.
        /// </summary>
        private object FindReference(string name)
        {
            foreach (var parent in parentValues)
            {
                if (parent is Element element && element.FindByName<object>(name) is object found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// A minimal service provider for ProvideValue that exposes the target object and property
        /// being set.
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
                // Only an IProvideValueTarget request gets an answer, which is this instance;
                // every other service type yields null.
                return serviceType == typeof(IProvideValueTarget) ? this : null;
            }
        }
    }
}
