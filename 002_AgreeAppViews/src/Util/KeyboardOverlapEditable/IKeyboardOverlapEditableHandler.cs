namespace AgreeApp.Views.Util.KeyboardOverlapEditable;

/// <summary>
/// キーボードが入力欄に重なる時に、ページ側で表示を調整することを示す印
/// </summary>
public interface IKeyboardOverlapEditableHandler
{
}
