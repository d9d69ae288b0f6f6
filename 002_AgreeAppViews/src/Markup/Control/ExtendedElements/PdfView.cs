/*
 * A view that describes a PDF to show rather than drawing it. Bindable properties carry the file
 * path, the signature fields to overlay, whether single taps are reported and the page to go to.
 * Taps come back through two public Raise methods. Whatever renders the PDF calls them, and they
 * pass each tap on to subscribers as SingleTapped or AnnotationTapped.
 */
using AgreeApp.Views.Model.PreviewDocuments;

namespace AgreeApp.Views.Markup.Control.ExtendedElements;

/// <summary>
/// PDF ファイルを表示し、署名欄を重ねて表示するビュー
/// </summary>
public class PdfView : View
{
    /// <summary>
    /// Defaults to null, meaning no file has been set.
    /// </summary>
    public static readonly BindableProperty UriProperty =
        BindableProperty.Create(nameof(Uri), typeof(string), typeof(PdfView), null);

    /// <summary>
    /// An enumerable, so the overlay reads whatever sequence is bound. Replacing the whole sequence
    /// is what raises a property change.
    /// </summary>
    public static readonly BindableProperty SourceSingtureProperty =
        BindableProperty.Create(nameof(SourceSingture), typeof(IEnumerable<SignatureModel>), typeof(PdfView), null);

    /// <summary>
    /// Defaults to false.
    /// </summary>
    public static readonly BindableProperty IsEnableSingleTapProperty =
        BindableProperty.Create(nameof(IsEnableSingleTap), typeof(bool), typeof(PdfView), false);

    /// <summary>
    /// Defaults to 0.
    /// </summary>
    public static readonly BindableProperty GoToPageProperty =
        BindableProperty.Create(nameof(GoToPage), typeof(int), typeof(PdfView), 0);

    /// <summary>表示する PDF ファイルのパス</summary>
    public string Uri { get => (string)GetValue(UriProperty); set => SetValue(UriProperty, value); }

    /// <summary>PDF に重ねる署名欄</summary>
    public IEnumerable<SignatureModel> SourceSingture { get => (IEnumerable<SignatureModel>)GetValue(SourceSingtureProperty); set => SetValue(SourceSingtureProperty, value); }

    /// <summary>PDF 上の単一タップを通知するか</summary>
    public bool IsEnableSingleTap { get => (bool)GetValue(IsEnableSingleTapProperty); set => SetValue(IsEnableSingleTapProperty, value); }

    /// <summary>表示するページ</summary>
    public int GoToPage { get => (int)GetValue(GoToPageProperty); set => SetValue(GoToPageProperty, value); }

    /// <summary>PDF 上をタップした（位置）</summary>
    public event EventHandler<Point> SingleTapped;

    /// <summary>署名欄をタップした</summary>
    public event EventHandler<SignatureModel> AnnotationTapped;

    /// <summary>
    /// Does nothing when no handler is subscribed. The location is passed on unchanged.
    /// </summary>
    public void RaiseOnSignleTapped(Point location) => SingleTapped?.Invoke(this, location);

    /// <summary>
    /// Forwards the tapped signature field to AnnotationTapped handlers, if any.
    /// </summary>
    public void RaiseTapAnnotaionEvent(SignatureModel signature) => AnnotationTapped?.Invoke(this, signature);
}
