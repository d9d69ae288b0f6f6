// Stand-in for Android's renderer: the shown page written as numbered text lines, from the
// element tree as MAUI holds it (list rows are made from their item templates).
using System.Runtime.CompilerServices;
using System.Text;
using AgreeApp.Views.Markup.Effect;
using Mopups.Pages;

namespace AgreeApp.Host;

/// <summary>What a number on the screen stands for.</summary>
public sealed class HostTarget
{
    public Element Element { get; init; }
    /// <summary>For a list row: the list, the item, its index (in its group) and its group index.</summary>
    public Element List { get; init; }
    public object Item { get; init; }
    public int Index { get; init; }
    public int Group { get; init; }
}

sealed class HostScreen
{
    static readonly ConditionalWeakTable<Element, Dictionary<object, Element>> Rows = new();
    readonly StringBuilder _text = new();
    public readonly List<HostTarget> Targets = new();
    int _depth;
    bool _inRow, _passive;
    Element _rowRoot;

    public static HostScreen Render(Page root, IEnumerable<HostDialog> dialogs)
    {
        var screen = new HostScreen();
        if (root != null) screen.Page(root);
        foreach (var dialog in dialogs) screen.Line(dialog.ToString());
        return screen;
    }

    public override string ToString() => _text.ToString();

    /// <summary>The page a user sees: the top modal page, else the current page of the window's page.</summary>
    public static Page Shown(Page page) => page.Navigation.ModalStack.LastOrDefault() is { } modal ? Inner(modal) : Inner(page);

    public static Page Inner(Page page) => page switch
    {
        NavigationPage n => n.CurrentPage == null ? n : Inner(n.CurrentPage),
        TabbedPage t => t.CurrentPage == null ? t : Inner(t.CurrentPage),
        FlyoutPage f => f.IsPresented ? Inner(f.Flyout) : Inner(f.Detail),
        _ => page,
    };

    void Page(Page root)
    {
        var modals = root.Navigation.ModalStack;
        var top = Shown(root);
        if (modals.Count > 0 && modals[^1] is PopupPage)
            Line($"(under {Header(modals.Count > 1 ? Inner(modals[^2]) : Inner(root))})");
        Line($"== {Header(top)}");
        foreach (var item in top.ToolbarItems) Add(new HostTarget { Element = item }, $"toolbar {Q(item.Text)}");
        Walk(top);
        for (Element e = top; e != null; e = e.Parent)
            if (e is TabbedPage tabs)
                foreach (var tab in tabs.Children)
                    Add(new HostTarget { Element = tab, List = tabs }, $"tab {Q(tab.Title)}{(tab == tabs.CurrentPage ? " *" : "")}");
    }

    static string Header(Page page) => $"{page.GetType().Name} {Q(page.Title)}";

    void Walk(Element e)
    {
        if (e is VisualElement { IsVisible: false }) return;
        // Touches go through an input-transparent element (and, cascading, its children): decoration.
        var passive = _passive;
        _passive |= e is VisualElement { InputTransparent: true } && (e is not Layout || e is Layout { CascadeInputTransparent: true });
        try { Show(e); }
        finally { _passive = passive; }
    }

    void Show(Element e)
    {
        switch (e)
        {
            case Label x:
                var tap = Tappable(x) && !_passive;
                if (!_inRow && !string.IsNullOrEmpty(LabelText(x)) || tap) Add(new HostTarget { Element = x }, $"{(tap ? "tap label" : "label")} {Q(LabelText(x))}");
                foreach (var span in x.FormattedText?.Spans.Where(s => s.GestureRecognizers.Count > 0) ?? [])
                    Add(new HostTarget { Element = span }, $"link {Q(span.Text)}");
                return;
            case Entry x: Add(x, $"entry {Q(x.IsPassword && !string.IsNullOrEmpty(x.Text) ? "***" : x.Text)}{Hint(x.Placeholder)}{Off(x)}"); return;
            case Editor x: Add(x, $"editor {Q(x.Text)}{Hint(x.Placeholder)}{Off(x)}"); return;
            case SearchBar x: Add(x, $"search {Q(x.Text)}{Hint(x.Placeholder)}{Off(x)}"); return;
            case Button x: Add(x, $"button {Q(x.Text)}{(string.IsNullOrEmpty(x.Text) ? " " + Source(x.ImageSource) : "")}{Off(x)}"); return;
            case ImageButton x: Add(x, $"imagebutton {Source(x.Source)}{Off(x)}"); return;
            case Switch x: Add(x, $"switch {(x.IsToggled ? "on" : "off")}{Off(x)}"); return;
            case CheckBox x: Add(x, $"checkbox {(x.IsChecked ? "on" : "off")}{Off(x)}"); return;
            case RadioButton x: Add(x, $"radio {Q(x.Content?.ToString())} {(x.IsChecked ? "on" : "off")}{Off(x)}"); return;
            case Picker x: Add(x, $"picker {Q(x.SelectedIndex >= 0 && x.SelectedIndex < x.Items.Count ? x.Items[x.SelectedIndex] : "")} [{string.Join(" | ", x.Items)}]{Off(x)}"); return;
            case DatePicker x: Add(x, $"date {x.Date:yyyy-MM-dd}{Off(x)}"); return;
            case ActivityIndicator x: if (x.IsRunning) Line("(loading)"); return;
            case Signature.Pad.SignaturePadView x: Add(x, $"signature pad ({x.Strokes.Count()} strokes)"); return;
            case WebView x: Add(x, $"web {(x.Source as UrlWebViewSource)?.Url ?? "(html)"}"); return;
            case ListView x: List(x); return;
            case ItemsView x: Items(x); return;
            case Image x: if (Tappable(x)) Add(x, $"tap image {Source(x.Source)}"); return;
        }
        if (e is View v && Tappable(v) && e != _rowRoot)
        {
            var name = Texts(v) is { Length: > 0 } texts ? texts : Texts(v.Parent);
            Add(v, $"tap {Q(name.Length > 60 ? name[..60] + "…" : name)}");
        }
        foreach (var child in ((IVisualTreeElement)e).GetVisualChildren().OfType<Element>().ToList()) Walk(child);
    }

    void List(ListView list)
    {
        if (list.Header is View header) Walk(header);
        var groups = list.IsGroupingEnabled ? Source(list.ItemsSource) : new() { list.ItemsSource };
        for (var g = 0; g < groups.Count; g++)
        {
            if (list.IsGroupingEnabled && list.GroupHeaderTemplate != null) Line(Texts(Cell(Realize(list, groups[g], list.GroupHeaderTemplate))));
            var items = Source(groups[g] as System.Collections.IEnumerable);
            for (var i = 0; i < items.Count; i++)
                Row(list, items[i], list.ItemTemplate, g, i);
        }
        if (list.Footer is View footer) Walk(footer);
    }

    void Items(ItemsView list)
    {
        if (list is StructuredItemsView { Header: View header }) Walk(header);
        var grouped = list is GroupableItemsView { IsGrouped: true };
        var groups = grouped ? Source(list.ItemsSource) : new() { list.ItemsSource };
        var count = 0;
        for (var g = 0; g < groups.Count; g++)
        {
            if (grouped && list is GroupableItemsView { GroupHeaderTemplate: { } groupHeader }) Line(Texts(Realize(list, groups[g], groupHeader)));
            var items = Source(groups[g] as System.Collections.IEnumerable);
            for (var i = 0; i < items.Count; i++, count++)
                Row(list, items[i], list.ItemTemplate, g, i);
        }
        if (count == 0 && list.EmptyView is View empty) Walk(empty);
        else if (count == 0 && list.EmptyView is string text) Line($"label {Q(text)}");
        if (list is StructuredItemsView { Footer: View footer }) Walk(footer);
    }

    void Row(Element list, object item, DataTemplate template, int group, int index)
    {
        if (item == null) return;
        var row = Realize(list, item, template);
        Add(new HostTarget { Element = row, List = list, Item = item, Group = group, Index = index }, $"row {Q(Texts(Cell(row)))}");
        var (inRow, rowRoot) = (_inRow, _rowRoot);
        (_inRow, _rowRoot) = (true, Cell(row));
        _depth++;
        Walk(_rowRoot);
        _depth--;
        (_inRow, _rowRoot) = (inRow, rowRoot);
    }

    /// <summary>Makes the row from its template once per item, bound to the item; a list's new row appears (every row is on screen).</summary>
    static Element Realize(Element list, object item, DataTemplate template)
    {
        var rows = Rows.GetOrCreateValue(list);
        Element row;
        lock (rows)
        {
            if (rows.TryGetValue(item, out var made)) return made;
            if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, list);
            row = template?.CreateContent() as Element ?? new Label { Text = item.ToString() };
            row.BindingContext = item;
            row.Parent = list;
            rows[item] = row;
        }
        if (list is ListView listView && row is Cell cell) listView.SendCellAppearing(cell);
        return row;
    }

    static Element Cell(Element row) => row switch
    {
        ViewCell c => c.View,
        TextCell c => new Label { Text = $"{c.Text} {c.Detail}".Trim() },
        _ => row,
    };

    static List<object> Source(System.Collections.IEnumerable items) => items?.Cast<object>().ToList() ?? new();

    static bool Tappable(Element e) =>
        e is View v && (v.GestureRecognizers.OfType<TapGestureRecognizer>().Any() || v.Effects.OfType<TouchEffect>().Any());

    static string LabelText(Label label) => label.FormattedText is { } f ? string.Concat(f.Spans.Select(s => s.Text)) : label.Text;

    /// <summary>The texts inside an element, to name a row or a tappable area.</summary>
    static string Texts(Element e)
    {
        var texts = new List<string>();
        void Collect(Element x)
        {
            if (x is VisualElement { IsVisible: false }) return;
            var text = x switch { Label l => LabelText(l), Button b => b.Text, _ => null };
            if (!string.IsNullOrWhiteSpace(text)) texts.Add(text.Trim());
            if (x is not ItemsView and not ListView)
                foreach (var child in ((IVisualTreeElement)x).GetVisualChildren().OfType<Element>()) Collect(child);
        }
        if (e != null) Collect(e);
        if (texts.Count == 0 && e is IVisualTreeElement tree)
            texts.AddRange(tree.GetVisualTreeDescendants().OfType<Image>().Select(i => Source(i.Source)).Where(f => f != "").Take(1));
        return string.Join(" | ", texts);
    }

    static string Source(ImageSource source) => source switch { FileImageSource f => f.File, UriImageSource u => u.Uri?.ToString(), null => "", _ => source.GetType().Name };
    static string Hint(string placeholder) => string.IsNullOrEmpty(placeholder) ? "" : $" ({placeholder})";
    static string Off(VisualElement e) => e.IsEnabled ? "" : " (disabled)";
    static string Q(string s) => $"\"{s?.Replace("\n", "\\n")}\"";

    void Add(VisualElement element, string text) => Add(new HostTarget { Element = element }, text);

    void Add(HostTarget target, string text)
    {
        if (_passive && target.Element is not Label) return;
        Targets.Add(target);
        Line($"[{Targets.Count}] {text}");
    }

    void Line(string text) => _text.Append(' ', 2 * _depth).AppendLine(text);
}

/// <summary>
/// The renderer's part in layout, set on each view of the shown page: a view wishes its size
/// requests, else its text's size at its font size; a layout measures and places its children.
/// </summary>
sealed class SizeHandler() : Microsoft.Maui.Handlers.ViewHandler<IView, object>(new PropertyMapper<IView>(), new CommandMapper<IView>())
{
    /// <summary>
    /// The platform view is a plain object, where a MAUI handler on Android creates a native view.
    /// The property and command mappers are empty, so no property of the virtual view ever reaches
    /// it.
    /// </summary>
    protected override object CreatePlatformView() => new();

    public override Size GetDesiredSize(double widthConstraint, double heightConstraint)
    {
        var view = VirtualView;
        var size = view is ICrossPlatformLayout layout ? layout.CrossPlatformMeasure(widthConstraint, heightConstraint) : TextSize(view, widthConstraint);
        return new(Microsoft.Maui.Primitives.Dimension.IsExplicitSet(view.Width) ? view.Width : size.Width, Microsoft.Maui.Primitives.Dimension.IsExplicitSet(view.Height) ? view.Height : size.Height);
    }

    /// <summary>
    /// Only a layout does anything here: it arranges its children inside its own bounds, starting
    /// at zero, as MAUI's Android layout view does when it is laid out. A view that is not a layout
    /// is given no position at all, and no platform view is moved.
    /// </summary>
    public override void PlatformArrange(Rect frame) => (VirtualView as ICrossPlatformLayout)?.CrossPlatformArrange(new Rect(Point.Zero, frame.Size));

    /// <summary>About 0.55 em a letter (1 em a wide one) and 1.2 em a line; a label that wraps takes more lines.</summary>
    static Size TextSize(IView view, double width)
    {
        if (view is not ITextStyle style) return Size.Zero;
        var text = (view as IText)?.Text is { Length: > 0 } t ? t : (view as IPlaceholder)?.Placeholder ?? "";
        var em = style.Font.Size > 0 ? style.Font.Size : 14;
        var lines = text.Split('\n').Select(line => line.Sum(c => c > 0x2E80 ? 1.0 : 0.55) * em).ToList();
        var wraps = view is Label { MaxLines: not 1, LineBreakMode: LineBreakMode.WordWrap or LineBreakMode.CharacterWrap };
        var count = wraps && width > 0 ? lines.Sum(w => Math.Max(1, Math.Ceiling(w / width))) : lines.Count;
        return new(Math.Min(lines.Max(), width), count * 1.2 * em);
    }
}
