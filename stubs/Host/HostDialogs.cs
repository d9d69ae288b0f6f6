// Stand-in for Android's alert dialogs, action sheets and pickers: an open dialog is part of the
// host's screen until `answer TEXT` completes it.
namespace AgreeApp.Host;

public sealed class HostDialog
{
    public string Kind { get; init; }
    public string Title { get; init; }
    public string Message { get; init; }
    /// <summary>A prompt's field: the text it starts with, else its placeholder.</summary>
    public string InitialValue { get; init; }
    public string Placeholder { get; init; }
    public string Cancel { get; init; }
    public string[] Buttons { get; init; }
    /// <summary>Free text is answered with any text; only the cancel label cancels (gives null).</summary>
    public bool FreeText { get; init; }
    internal TaskCompletionSource<string> Result { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);

    public override string ToString() =>
        $"-- {Kind} \"{Title}\" \"{Message}\""
        + (!string.IsNullOrEmpty(InitialValue) ? $" value \"{InitialValue}\"" : !string.IsNullOrEmpty(Placeholder) ? $" placeholder \"{Placeholder}\"" : "")
        + string.Concat(Buttons.Append(Cancel).Where(b => b != null).Select(b => $" [{b}]"))
        + (FreeText ? " (answer text)" : "");
}

public sealed class HostDialogs
{
    readonly List<HostDialog> _open = new();

    public IReadOnlyList<HostDialog> Open { get { lock (_open) return _open.ToList(); } }

    /// <summary>Shows a dialog and gives the label of the button answered, the text typed, or null when cancelled.</summary>
    public Task<string> Show(string kind, string title, string message, string cancel, params string[] buttons) =>
        Show(new HostDialog { Kind = kind, Title = title, Message = message, Cancel = cancel, Buttons = buttons?.Where(b => b != null).ToArray() ?? [], FreeText = kind is not ("ALERT" or "SHEET") });

    public Task<string> Show(HostDialog dialog)
    {
        lock (_open) _open.Add(dialog);
        return dialog.Result.Task;
    }

    /// <summary>Answers the top dialog; gives an error text when nothing matches.</summary>
    public string Answer(string text)
    {
        HostDialog top;
        lock (_open) top = _open.LastOrDefault();
        if (top == null) return "no dialog is open";
        text = text.Trim();
        var labels = top.Buttons.Append(top.Cancel).Where(b => b != null).ToList();
        var button = labels.FirstOrDefault(b => string.Equals(b.Trim(), text, StringComparison.OrdinalIgnoreCase))
            ?? (text.Length == 0 && labels.Count == 1 ? labels[0] : null);
        string result;
        if (top.FreeText) result = button != null && button == top.Cancel ? null : text;
        else if (button != null) result = button;
        else return $"no button \"{text}\": {string.Join(", ", labels)}";
        lock (_open) _open.Remove(top);
        top.Result.TrySetResult(result);
        return null;
    }
}
