using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.ViewModel.SignaturePad;

namespace AgreeApp.Views.Page.SignaturePad;

/// <summary>
/// サインパッド画面: the strokes drawn on the pad become the signature (or hand-drawn seal) image.
/// The signature pad service shows it and hands its view model the service that closes it.
/// </summary>
public partial class SignaturePadPage : PageBase
{
    public SignaturePadPage()
    {
        InitializeComponent();
        signaturePad.StrokeCompleted += OnStrokeCompleted;
    }

    private SignaturePadPageViewModel ViewModel => BindingContext as SignaturePadPageViewModel;

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        if (ViewModel != null)
            ViewModel.UpdateStrokes = () => signaturePad.Strokes = ViewModel.Strokes;
    }

    /// <summary>A new stroke ends what can be redone; an eraser stroke is trimmed to the ink it covers.</summary>
    private void OnStrokeCompleted(object sender, EventArgs e)
    {
        ViewModel.ResetStackUndoIfNeed();
        ViewModel.Strokes = ViewModel.IsErasing ? ViewModel.RemoveStrokesWhite(signaturePad.Strokes.ToArray()) : signaturePad.Strokes;
        ViewModel.ShowFeature = true;
    }

    private async void OnDoneClicked(object sender, EventArgs e)
    {
        var stream = await signaturePad.GetImageStreamAsync();
        ViewModel.DoneCommand.Execute(ImageSource.FromStream(() => stream));
    }
}
