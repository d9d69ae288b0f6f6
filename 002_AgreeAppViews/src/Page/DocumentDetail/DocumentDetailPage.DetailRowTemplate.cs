using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics.Platform;
using AppColors = AgreeApp.Views.Styles.Colors;

#if IOS
using UIKit;
#elif ANDROID
using Android.Graphics;
using Android.Views;
using AndroidX.Core.Content;
using Microsoft.Maui.Platform;
#endif

namespace AgreeApp.Views.Page.DocumentDetail;

/// <summary>
///     文書詳細ページ
/// </summary>
public partial class DocumentDetailPage : PageBase, Prism.Navigation.INavigationAware
{
    /// <summary>
    ///     詳細行テンプレート
    /// </summary>
    private sealed class DetailRowTemplate
    {
        private readonly Element _main;

        /// <summary>
        ///     DetailRowTemplate コンストラクタ
        /// </summary>
        /// <param name="main">コマンドのバインド元となる要素</param>
        internal DetailRowTemplate(Element main)
        {
            _main = main;
        }

        /// <summary>
        ///     行のレイアウトを生成する
        /// </summary>
        internal object LoadDataTemplate()
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            SetDynamicSize(grid, VisualElement.HeightRequestProperty, "45");

            grid.ColumnDefinitions.Add(CreateDynamicColumn("17"));
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(CreateDynamicColumn("39"));
            grid.ColumnDefinitions.Add(CreateDynamicColumn("8"));
            grid.ColumnDefinitions.Add(CreateDynamicColumn("17"));

            var button = new HighlightButton
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetColumn(button, 0);
            Grid.SetColumnSpan(button, 5);
            button.SetBinding(Button.CommandProperty, new Binding("BindingContext.SelectedDocumentCommand", source: _main));
            button.SetBinding(Button.CommandParameterProperty, new Binding("DetailListSignersInfo"));
            button.SetDynamicResource(VisualElement.StyleProperty, "HighlightButton");
            grid.Children.Add(button);

            var label = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                VerticalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation,
                InputTransparent = true,
                TextColor = AppColors.TextColorDark
            };
            Grid.SetColumn(label, 1);
            SetDynamicSize(label, Label.FontSizeProperty, "14");
            label.SetBinding(Label.TextProperty, new Binding("DocumentName"));
            grid.Children.Add(label);

            var image = new Image
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true,
                Aspect = Aspect.AspectFit,
                Source = ImageSource.FromFile("goforward")
            };
            Grid.SetColumn(image, 3);
            SetDynamicSize(image, VisualElement.WidthRequestProperty, "8");
            SetDynamicSize(image, VisualElement.HeightRequestProperty, "13");
            grid.Children.Add(image);

            var separator = new ContentView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End,
                InputTransparent = true,
                BackgroundColor = AppColors.LineColorGray
            };
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 5);
            separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleLineSeparator"));
            grid.Children.Add(separator);

            return grid;
        }

        /// <summary>
        ///     DynamicSize で幅を指定した列を生成する
        /// </summary>
        private static ColumnDefinition CreateDynamicColumn(string value)
        {
            var column = new ColumnDefinition();
            SetDynamicSize(column, ColumnDefinition.WidthProperty, value);
            return column;
        }

        /// <summary>
        ///     DynamicSize の値をプロパティに設定する
        /// </summary>
        private static void SetDynamicSize(BindableObject target, BindableProperty property, string value)
        {
            var size = new DynamicSize { Value = value };
            var provided = ((IMarkupExtension)size).ProvideValue(new ValueTarget(target, property));
            target.SetValue(property, provided);
        }

        /// <summary>
        ///     マークアップ拡張に設定先を伝えるためのサービス
        /// </summary>
        private sealed class ValueTarget : IServiceProvider, IProvideValueTarget
        {
            public ValueTarget(object targetObject, object targetProperty)
            {
                TargetObject = targetObject;
                TargetProperty = targetProperty;
            }

            public object TargetObject { get; }

            public object TargetProperty { get; }

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IProvideValueTarget) ? this : null;
            }
        }
    }
}
