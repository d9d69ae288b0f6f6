/*
 * Connects the cross-platform PdfView element to a native PdfView. The native view is created
 * once, subscribed to its document-load, annotation-tap and optional single-tap events, and given
 * the file from Uri. After a successful load, and whenever SourceSingture changes, the signatures
 * are applied on the main thread. Changes to Uri, IsEnableSingleTap and GoToPage are forwarded to
 * the native view, and Dispose detaches the handlers before disposing it.
 */
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android.AppCompat;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui;
using Android.Views;
using Android.Content;
using Android.Graphics.Pdf;
using Android.Provider;
using Android.Webkit;
using System.ComponentModel;
using AgreeApp.Views.Model.PreviewDocuments;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Pdfs;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Listener;
using Android.Graphics;
using System;
using System.Linq;
using System.Timers;
using Java.IO;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews;

public class PdfViewRenderer : ViewRenderer<AgreeApp.Views.Markup.Control.ExtendedElements.PdfView, PdfLibrarys.Views.PdfView>
{
    private PdfLibrarys.Views.PdfView _pdfView;

    private AgreeApp.Views.Markup.Control.ExtendedElements.PdfView _formView => Element;

    public PdfViewRenderer(Context context) : base(context)
    {
    }

    protected override void OnElementChanged(ElementChangedEventArgs<AgreeApp.Views.Markup.Control.ExtendedElements.PdfView> e)
    {
        base.OnElementChanged(e);

        // The Control null check builds the native view only for the first element. A later
        // replacement element reaches neither this setup nor its LoadFile call.
        if (e.NewElement is not null && Control is null)
        {
            _pdfView = new PdfLibrarys.Views.PdfView(Context);
            _pdfView.DocumentLoaded += OnDocumentLoaded;
            _pdfView.AnnotationTapped += OnAnnotationTapped;
            SetNativeControl(_pdfView);
            LoadFile(Element?.Uri);
            if (e.NewElement.IsEnableSingleTap)
            {
                // Only the flag's value at creation is read here. Later changes are handled in
                // OnElementPropertyChanged.
                _pdfView.SingleTapped += OnSingleTapped;
            }
        }
    }

    private void OnSingleTapped(object sender, PointF location)
    {
        _formView?.RaiseOnSignleTapped(new(location.X, location.Y));
    }

    private void OnAnnotationTapped(object sender, SignatureModel e)
    {
        _formView?.RaiseTapAnnotaionEvent(e);
    }

    private void OnDocumentLoaded(object sender, bool isSuccessed)
    {
        // A failed load returns without applying signatures.
        var pdfView = sender as PdfLibrarys.Views.PdfView;
        if (!isSuccessed)
        {
            return;
        }

        // The signature sequence is copied with ToList and passed to the native view on the main
        // thread. Nothing is applied when it is null.
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            if (_formView.SourceSingture is not null)
            {
                await pdfView.ApplyAnnotaion(_formView.SourceSingture.ToList());
            }
        });
    }

    protected override void OnElementPropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
    {
        base.OnElementPropertyChanged(sender, e);

        if (_pdfView is null)
        {
            return;
        }

        switch (e.PropertyName)
        {
            case nameof(_formView.Uri):
                LoadFile(Element?.Uri);
                break;
            case nameof(_formView.SourceSingture):
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    if (_formView.SourceSingture is not null)
                    {
                        await _pdfView.ApplyAnnotaion(_formView.SourceSingture.ToList());
                    }
                });
                break;
            case nameof(_formView.IsEnableSingleTap):
                if (_formView.IsEnableSingleTap)
                {
                    _pdfView.SingleTapped += OnSingleTapped;
                }
                else
                {
                    _pdfView.SingleTapped -= OnSingleTapped;
                }
                break;
            case nameof(_formView.GoToPage):
                _pdfView.GoToPage(_formView.GoToPage);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Loads only a path to an existing local file. A null, empty or missing path leaves the
    /// current document as it is.
    /// </summary>
    private void LoadFile(string url)
    {
        if (string.IsNullOrEmpty(url)) return;

        var file = new Java.IO.File(url);
        if (file.Exists())
        {
            _pdfView.SetPdfFile(file);
        }
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        // The handlers are detached before the native view is disposed.
        if (disposing)
        {
            _pdfView.DocumentLoaded -= OnDocumentLoaded;
            _pdfView.AnnotationTapped -= OnAnnotationTapped;
            _pdfView.SingleTapped -= OnSingleTapped;

            _pdfView.Dispose();
        }
    }
}
