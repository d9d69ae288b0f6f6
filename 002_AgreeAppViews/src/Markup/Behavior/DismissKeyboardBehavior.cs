/*
 * Hooks a page's Disappearing event and unfocuses every focused input under the page, which closes
 * the keyboard.
 */
namespace AgreeApp.Views.Markup.Behavior;

/// <summary>
/// ページを離れる時に入力中の欄からフォーカスを外し、キーボードを閉じるビヘイビア
/// </summary>
public class DismissKeyboardBehavior : Behavior<Microsoft.Maui.Controls.Page>
{
    protected override void OnAttachedTo(Microsoft.Maui.Controls.Page page)
    {
        base.OnAttachedTo(page);
        page.Disappearing += OnDisappearing;
    }

    protected override void OnDetachingFrom(Microsoft.Maui.Controls.Page page)
    {
        // Unsubscribing before the base detaches stops the page from holding this handler after
        // the behavior is removed.
        page.Disappearing -= OnDisappearing;
        base.OnDetachingFrom(page);
    }

    private static void OnDisappearing(object sender, EventArgs e)
    {
        // Walks every descendant of the page, so focused inputs inside nested layouts are found
        // too.
        foreach (var input in ((IVisualTreeElement)sender).GetVisualTreeDescendants().OfType<InputView>().Where(i => i.IsFocused))
            input.Unfocus();
    }
}
