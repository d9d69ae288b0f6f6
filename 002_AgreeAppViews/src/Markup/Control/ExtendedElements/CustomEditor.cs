namespace AgreeApp.Views.Markup.Control.ExtendedElements;

/// <summary>
/// ネイティブの見た目をプラットフォーム側で調整する Editor
/// </summary>
public class CustomEditor : Editor
{
}
