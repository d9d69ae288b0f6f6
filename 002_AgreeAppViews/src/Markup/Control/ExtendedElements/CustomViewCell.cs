using System.ComponentModel;
using System.Linq;
using AgreeApp.Views.Markup.Effect;
using Microsoft.Maui.Controls;
using Color = Microsoft.Maui.Graphics.Color;
using Thickness = Microsoft.Maui.Thickness;

namespace AgreeApp.Views.Markup.Control.ExtendedElements;

/// <summary>
/// Contentプロパティを持つViewCell
/// </summary>
public class CustomViewCell : ViewCell
{
    #region クラス変数

    /// <summary>
    /// ロングプレス
    /// </summary>
    private static readonly TouchEffect TouchEffectTemp = new()
    {
        // 長押し中の設定
        ItemOpacity = 0.8d,
        ItemYOffset = 2
    };

    #endregion

    #region バインダブルプロパティ

    /// <summary>
    /// 押下時の背景色
    /// </summary>
    public static readonly BindableProperty HighlightBackgroundColorProperty =
        BindableProperty.Create(nameof(HighlightBackgroundColor), typeof(Color), typeof(CustomViewCell), null);

    /// <summary>
    /// 押下時の背景色
    /// </summary>
    public Color HighlightBackgroundColor
    {
        // The property default is null, so this can return null despite the non-nullable type.
        get => (Color)GetValue(HighlightBackgroundColorProperty);
        set => SetValue(HighlightBackgroundColorProperty, value);
    }

    #endregion

    #region コンストラクタ

    /// <summary>
    /// CustomViewCell
    /// </summary>
    public CustomViewCell()
    {
        // プロパティChanged時
        PropertyChanged += CustomViewCell_PropertyChanged;
    }

    #endregion
    #region メソッド

    /// <summary>
    /// プロパティChanged時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CustomViewCell_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // BindingContextが使用可能になったタイミング
        if (!e.PropertyName.Equals("BindingContext")) return;
        // 所持者取得
        Element parent = this.Parent;
        // Walks up from the cell until an ancestor whose exact type is BoxView; subclasses do not
        // match, and a cell with no such ancestor is left as it is.
        while (parent != null && !parent.GetType().Equals(typeof(BoxView)))
        {
            parent = parent.Parent;
        }

        // Only the first BoxView ancestor found is recoloured and given the effect.
        if (parent is not BoxView boxView) return;
        var effectValue = HighlightBackgroundColor;
        // 指定時
        if (effectValue != null)
        {
            // A null HighlightBackgroundColor keeps the BoxView's existing color.
            boxView.Color = effectValue;
        }

        // エフェクトを設定
        if (!this.View.Effects.OfType<TouchEffect>().Any()) this.View.Effects.Add(CreateTouchEffect());

        // 設定済みなら何もしない
        if (boxView.Effects.OfType<TouchEffect>().Any()) return;
        // エフェクト参照用
        boxView.Effects.Add(CreateTouchEffect());
    }

    /// <summary>
    /// 要素ごとのエフェクトを生成
    /// </summary>
    private static TouchEffect CreateTouchEffect() => new()
    {
        ItemOpacity = TouchEffectTemp.ItemOpacity,
        ItemYOffset = TouchEffectTemp.ItemYOffset
    };

    #endregion
}
