namespace AgreeApp.Views.Markup.Effect;

/// <summary>
/// 1 行に収まるまで文字サイズを小さくするエフェクト
/// </summary>
public class SizeToFitEffect : RoutingEffect
{
    /// <summary>FontSize などの変更後にも基準サイズを取り直すか</summary>
    public bool ObserveExtraProperties { get; set; }

    /// <summary>MaxWidth を幅として使うか</summary>
    public bool UseMaxWidth { get; set; }

    public double MaxWidth { get; set; }
}
