/*
 * Shows a PDF as a vertical stack of pages and draws annotation overlays for SignatureModel
 * objects on top of them. SetPdfFile reads page info on a background task, then on the captured
 * context fits the scale to the width and requests the first pages. LoadPageCompleted then moves
 * the state from Loading to Showning. Gesture callbacks change the offsets or scale held in
 * _pdfInfo and call LoadPageAndRedraw, which requests the visible page range and invalidates the
 * view. OnDraw lays out the pages and records their screen rectangles, and tap hit testing reads
 * those rectangles. ApplyAnnotaion keeps _annotationMaps in step with the list of models it is
 * given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AgreeApp.Views.Model.PreviewDocuments;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Gestures;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Pdfs;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views.Annotataions;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views.Annotataions.StyleAnnotaions;
using AgreeAppMaui.Platforms.Android.Views;
using Java.IO;
using Microsoft.Maui.Platform;
using AgreeAppMaui.Platforms.Android.Utils;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views
{
    /// <summary>
    /// The public scroll, scale and tap listener methods below are where gesture input changes this
    /// view's offsets, scale and annotation state.
    /// </summary>
    public class PdfView : global::Android.Views.View, IOnScrollListener, IOnScaleListener, IOnTapListener
    {
        private IOnPdfLoadListener _onPdfLoadListener;
        /// <summary>
        /// Shared listener for every request made by LoadPageAndRedraw, created with false;
        /// LoadFristPages makes its own instance with true.
        /// </summary>
        private IOnPdfPageRenderListener _onPdfPageRenderListener;
        /// <summary>
        /// Holds the latest page-render request so the next request can cancel it; only the most
        /// recent visible range keeps rendering.
        /// </summary>
        private AsyncTask _renderTask;
        private PdfInfo _pdfInfo;
        private GestureInfo _gestureInfo;
        private ScrollIndicator _scrollIndicator;
        /// <summary>
        /// Starts at the enum's default value; OnDraw draws only in Showning or DrawingSingture,
        /// and touch handling asks _pdfInfo whether this state is valid.
        /// </summary>
        private StateView _stateView;


        /// <summary>
        /// Maps page index to that page's screen rectangle for the pages drawn in the last frame.
        /// OnDraw clears it before refilling, so Add never meets a duplicate index.
        /// </summary>
        private Dictionary<int, RectF> _pageShowningCurrent = new Dictionary<int, RectF>();
        /// <summary>
        /// Keyed by the SignatureModel instance; Add throws if the same key is added twice.
        /// </summary>
        private Dictionary<SignatureModel, Annotation> _annotationMaps = new Dictionary<SignatureModel, Annotation>();

        /// <summary>
        /// Raised for taps on annotations that are not read-only, and only when SingleTapped has no
        /// subscribers.
        /// </summary>
        public event EventHandler<SignatureModel> AnnotationTapped;
        /// <summary>
        /// When anything subscribes, every single tap goes here and annotation hit testing is
        /// skipped.
        /// </summary>
        public event EventHandler<PointF> SingleTapped;
        /// <summary>
        /// Carries true after the first pages complete, and false when the fit-width step or the
        /// first page request throws.
        /// </summary>
        public event EventHandler<bool> DocumentLoaded;

        /// <summary>
        /// Current offsets truncated to int, used as the starting point of a fling.
        /// </summary>
        public int FlingStartX
        {
            get { return (int)_pdfInfo.OffSetPage.X; }
        }

        public int FlingStartY
        {
            get { return (int)_pdfInfo.OffSetPage.Y; }
        }

        /// <summary>
        /// When the scaled document width fits in the canvas, min and max both return the current
        /// offset, so a fling cannot move sideways; e.g. width 900 on a 1080 canvas.
        /// </summary>
        public int FlingMinX
        {
            get
            {
                if (_pdfInfo.MaxWidthCurrent <= _pdfInfo.CanvasSize.Width)
                    return FlingStartX;

                return 0;
            }
        }

        public int FlingMaxX
        {
            get
            {
                if (_pdfInfo.MaxWidthCurrent <= _pdfInfo.CanvasSize.Width)
                    return FlingStartX;

                // Example: scaled width 2000 on a 1080-wide canvas gives a maximum X offset of
                // 920.
                return (int)(_pdfInfo.MaxWidthCurrent - _pdfInfo.CanvasSize.Width);
            }
        }

        public int FlingMinY
        {
            get
            {
                if (_pdfInfo.TotalHeightCurrent <= _pdfInfo.CanvasSize.Height)
                    return FlingStartY;

                return 0;
            }
        }

        public int FlingMaxY
        {
            get
            {
                if (_pdfInfo.TotalHeightCurrent <= _pdfInfo.CanvasSize.Height)
                    return FlingStartY;

                // Example: total scaled height 5000 on a 1800-high canvas gives a maximum Y offset
                // of 3200.
                return (int)(_pdfInfo.TotalHeightCurrent - _pdfInfo.CanvasSize.Height);
            }
        }

        /// <summary>
        /// Cancelled by CleanUp, so a pending SetPdfFile continuation never runs for a file that
        /// has since been replaced.
        /// </summary>
        private CancellationTokenSource _initDocumentCts = new CancellationTokenSource();
        /// <summary>
        /// Cancelled and replaced whenever the state leaves Loading, and again in CleanUp.
        /// </summary>
        private CancellationTokenSource _drawMessageLoadingCts = new CancellationTokenSource();

        public PdfView(Context context) : base(context)
        {
            _pdfInfo = new PdfInfo();
            _gestureInfo = new GestureInfo(this);
            _onPdfPageRenderListener = new OnPdfPageRenderListener(this, false);
            _scrollIndicator = new ScrollIndicator();
            // Lets the view redraw when the indicator hides; CleanUp(true) removes this handler.
            _scrollIndicator.NotificationHidden += OnscrollIndicatorNotificationHidden;
        }

        public void SetPdfFile(Java.IO.File pdfFile)
        {
            // CleanUp(false) cancels the previous load's continuation and replaces the tokens, so
            // the fresh token is the one used below. Annotations and page rectangles are kept.
            CleanUp();
            if (pdfFile is null)
            {
                // A null file empties the view: OnDraw draws nothing in the Empty state.
                ResetStateView();
                ReDraw();
                return ;
            }

            // Passing _stateView as the current state always switches to Loading. If the view was
            // already Loading, the loading-draw token is also cancelled and renewed.
            ChangeStateView(_stateView, StateView.Loading);
            _pdfInfo.PdfFile = new PdfFile(pdfFile);
            // InitInfoPage runs on the thread pool. The continuation runs on the synchronization
            // context captured here, the UI thread when called from it. With
            // TaskContinuationOptions.None it runs whether or not InitInfoPage failed, and the
            // antecedent task is never inspected.
            _ = Task.Run(_pdfInfo.PdfFile.InitInfoPage).ContinueWith((a) => 
            {
                try
                {
                    _ = _pdfInfo.OnModeScaleChanged(PdfViewMode.FIT_WIDTH);
                    LoadFristPages();
                }
                catch(Exception)
                {
                    // After this failure the state stays Loading, so OnDraw keeps drawing nothing.
                    DocumentLoaded?.Invoke(this, false);
                }
            }, _initDocumentCts.Token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void GoToPage(int indexPage)
        {
            if (_pdfInfo.PdfFile is null)
                return;

            // Indexes outside 0..PageCount-1, and empty documents, are ignored.
            if (indexPage >= _pdfInfo?.PdfFile.PageCount ||
                indexPage < 0 ||
                _pdfInfo?.PdfFile.PageCount == 0)
                return;

            _ = _pdfInfo.OnModeScaleChanged(PdfViewMode.FIT_WIDTH);
            // Page 0 scrolls to the top. Otherwise the offset is (TotalSizePage[indexPage -
            // 1].Height + separator stroke) × current scale; e.g. index 2 with height 2000, stroke
            // 2 and scale 0.5 gives 1001.
            var height = indexPage == 0 ? 
                0 : 
                (_pdfInfo.PdfFile.TotalSizePage[indexPage - 1].Height + _pdfInfo.PdfPaint.SeparatorPaint.StrokeWidth) * _pdfInfo.PdfScale.CurrentScale;
                
            // ResetOffset runs first so the horizontal offset is reset as well, then only Y is
            // set.
            _pdfInfo.ResetOffset();
            _pdfInfo.OffSetPage.Y = height;

            LoadPageAndRedraw(true);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Touches are not consumed until _pdfInfo accepts the current state.
            if (_pdfInfo.IsVaild(_stateView) is false)
                return false;

            // The scale detector and gesture manager see every event before GestureDetectorCompat
            // decides whether the event is consumed.
            _gestureInfo.ScaleDetector.OnTouchEvent(e);
            _gestureInfo.GestureManager.OnTouchEvent(e);

            if (_gestureInfo.GestureDetectorCompat.OnTouchEvent(e))
                return true;

            return base.OnTouchEvent(e);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The view stays disabled while sizes and offsets are recalculated and is enabled
            // again at the end.
            Enabled = false;
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            // A zero measured dimension leaves the old canvas size in place.
            if (MeasuredWidth != 0 && MeasuredHeight != 0)
                _pdfInfo.UpdateCanvasSize(new Size(MeasuredWidth, MeasuredHeight));

            if (_pdfInfo.HasDocument())
            {
                if (CommonUtilities.IsTablet)
                {
                    // Tablets keep the same relative scroll position across a re-fit. E.g. offset
                    // 1500 of 6000 gives 0.25; after fit-width the total is 4000, so the new
                    // offset is 1000.
                    float scaleOffSet = 0;
                    try
                    {
                        scaleOffSet = _pdfInfo.OffSetPage.Y / _pdfInfo.TotalHeightCurrent;
                    }
                    catch (Exception) { }

                    _ = _pdfInfo.OnModeScaleChanged(PdfViewMode.FIT_WIDTH);

                    var totalHeight = _pdfInfo.TotalHeightCurrent;
                    var yOffset = scaleOffSet * totalHeight;

                    // Clamps the offset to the total height; X is reset to 0 by the SetOffset
                    // below.
                    if (yOffset > totalHeight)
                        yOffset = totalHeight;

                    _pdfInfo.SetOffset(0, yOffset);
                    ReDraw();
                    Enabled = true;
                }
                else
                {
                    // The scale is re-fit only while CurrentScale is negative; otherwise the zoom
                    // is kept and only the visible pages are re-requested.
                    if (_pdfInfo.PdfScale.CurrentScale < 0)
                        _ = _pdfInfo.OnModeScaleChanged(PdfViewMode.FIT_WIDTH);

                    LoadPageAndRedraw(true);
                }
            }

            Enabled = true;
        }

        public override void ComputeScroll()
        {
            base.ComputeScroll();
            // Android calls ComputeScroll during drawing, so the gesture manager can move a
            // running fling forward one step per frame.
            _gestureInfo.GestureManager.ComputeScroll();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            // Nothing is drawn for Empty, Loading or any other state.
            switch (_stateView)
            {
                case StateView.Empty: return;
                case StateView.Loading: return;
                case StateView.Showning:
                    break;
                case StateView.DrawingSingture:
                    break;
                default: return;
            }

            if (_pdfInfo.HasDocument() is false)
                return;

            _pageShowningCurrent.Clear();
            // Pages from `from` up to, but not including, `to` are drawn.
            var from = _pdfInfo.GetPageFrom(_pdfInfo.OffSetPage.Y);
            var to = _pdfInfo.GetPageTo(from, _pdfInfo.OffSetPage.Y);

            // Screen Y of page `from`: its offset times the scale, minus the scroll offset. E.g.
            // offset 3000 at scale 0.5 is 1500; with OffSetPage.Y 1600 the page starts 100 px
            // above the top.
            float locationNextPage = -(_pdfInfo.OffSetPage.Y - _pdfInfo.GetPageOffSetCurrent(from) * _pdfInfo.PdfScale.CurrentScale);
            for (var i = from; i < to; i++)
            {
                var sizePageMatchScale = _pdfInfo.GetSizePageMatchScale(i);
       
                //draw content page
                var locationDraw = new PointF(
                    -_pdfInfo.OffSetPage.X + (_pdfInfo.MaxWidthCurrent - sizePageMatchScale.Width) / 2,
                    locationNextPage);

                var framePage = new RectF(locationDraw.X,
                                       locationDraw.Y,
                                       sizePageMatchScale.Width + locationDraw.X,
                                       sizePageMatchScale.Height + locationDraw.Y);

                DrawContentPage(i, locationDraw, sizePageMatchScale, canvas);

                //draw annotaion, draw source
                DrawAnnotaionFromSource(canvas, i, locationDraw, sizePageMatchScale, framePage);
                // Pages are stacked with no gap; the separator line is drawn over the top edge of
                // each page after the first.
                locationNextPage += sizePageMatchScale.Height;
            }

            // Drawn last so the indicator stays on top of pages and annotations.
            _scrollIndicator.Draw(canvas, _pdfInfo, _pdfInfo.OffSetPage.Y);
        }

        /// <summary>
        /// Annotation bounds are in page units. Each edge becomes screen pixels through
        /// RENDERER_QUALITY × CurrentScale, offset from the page frame; e.g. Left 100, quality 2,
        /// scale 0.5 sits 100 px right of the page edge. GetAnnotaionSelected repeats this exact
        /// math, so the two must change together.
        /// </summary>
        private void DrawAnnotaionFromSource(Canvas canvas, int indexPage, PointF locationDraw, SizeF sizePageMatchScale, RectF framePage)
        {
            if(_annotationMaps is null) return;

            var listTarget = _annotationMaps
                                        .Where(t => t.Key.IndexPage == indexPage)
                                        .ToList();

            if (listTarget is null)
                return;

            // Hidden and checkbox annotations move to the end of the list, so they are drawn over
            // the others.
            listTarget = RaiseUnselectedAnnotation(listTarget);

            foreach (var item in listTarget)
            {
                var annotaion = item.Value;
                var currentSource = item.Key;

                //scale to view size
                var width = _pdfInfo.PdfScale.CurrentScale
                           * annotaion.Bounds.Width()
                           * PdfFile.RENDERER_QUALITY;

                var height = _pdfInfo.PdfScale.CurrentScale
                           * annotaion.Bounds.Height()
                           * PdfFile.RENDERER_QUALITY;

           
                var left = framePage.Left + annotaion.Bounds.Left 
                                          * PdfFile.RENDERER_QUALITY 
                                          * _pdfInfo.PdfScale.CurrentScale;
                
                var top = framePage.Top + annotaion.Bounds.Top 
                                          * PdfFile.RENDERER_QUALITY 
                                          * _pdfInfo.PdfScale.CurrentScale;

                var right = left + width;
                var bottom = top + height;

                // A hidden model shows only the title style stretched into its rectangle.
                // Checkboxes skip this and always draw their own box.
                if (currentSource.Show is false && (annotaion is CheckBoxAnnotaion) is false)
                {
                    annotaion.UpdateStyle(annotaion.TitleStyle);
                    var src = new Rect(0, 0, annotaion.BitmapDisplay.Width, annotaion.BitmapDisplay.Height);
                    var dist = new Rect((int)left, (int)top, (int)right, (int)bottom);
                    canvas.DrawBitmap(annotaion.BitmapDisplay, src, dist, annotaion.Paint);
                    continue;
                }

                // Matches on the exact runtime class name, so a subclass with a different name
                // draws nothing here.
                switch (annotaion.GetType().Name) 
                {
                    case nameof(TextAnnotation): 
                        if(annotaion is not TextAnnotation text)
                            break; 
                        annotaion.UpdateStyle(text.ContentStyle);

                        var srcText = new Rect(0, 0, annotaion.BitmapDisplay.Width, annotaion.BitmapDisplay.Height);
                        var distText = new Rect((int)left, (int)top, (int)right, (int)bottom);
                        canvas.DrawBitmap(annotaion.BitmapDisplay, srcText, distText, text.Paint);
                        break;

                    case nameof(BitmapAnnotation): 
                        if(annotaion is not BitmapAnnotation bitmapText 
                              || bitmapText.BitmapStyle is null)
                            break;

                        var bitmap = bitmapText.BitmapStyle.Bitmap;
                        if (bitmap is null)
                            break; 

                        // First draws the background and border bitmap over the whole rectangle,
                        // then fits the image inside it.
                        annotaion.UpdateStyle(bitmapText.BitmapStyle);
                        //draw backgournd, border
                        var src = new Rect(0, 0, annotaion.BitmapDisplay.Width, annotaion.BitmapDisplay.Height);
                        var dist = new Rect((int)left, (int)top, (int)right, (int)bottom);
                        canvas.DrawBitmap(annotaion.BitmapDisplay, src, dist, bitmapText.Paint);

                        //draw bitmap
                        var widthBitmap = bitmap.Width / width;
                        var widthTarget = width;
                        var heightBitmap = bitmap.Height / widthBitmap;
                        if(heightBitmap > height)
                        {
                            widthBitmap = heightBitmap / height;
                            heightBitmap = height;
                            widthTarget = widthTarget / widthBitmap;
                        }

                        // Padding is scaled by CurrentScale only, not RENDERER_QUALITY. The image
                        // is centred, and adding padding to left while subtracting twice from
                        // right insets it by padding on each side.
                        var padding = BitmapAnnotation.Padding * _pdfInfo.PdfScale.CurrentScale;
                        left = left + (width - widthTarget) / 2 + padding;
                        top = top + (height - heightBitmap) / 2 + padding;
                        right = left + widthTarget - padding * 2;
                        bottom = top + heightBitmap - padding * 2;

                        var srcBitmap = new Rect(0, 0, bitmap.Width, bitmap.Height);
                        var distBitmap = new Rect((int)left, (int)top, (int)right, (int)bottom);
                        canvas.DrawBitmap(bitmap, srcBitmap, distBitmap, annotaion.Paint);
                        break;

                    case nameof(CheckBoxAnnotaion):
                        if (annotaion is not CheckBoxAnnotaion checkBox)
                            break;

                        var drawPointF = new RectF(left, top, right, bottom);
                        // The checkbox draws itself using the model's Checked flag.
                        checkBox.DrawCheckBox(canvas, drawPointF, _pdfInfo.PdfScale.CurrentScale, currentSource.Checked);
                        break;
                }
            }
        }

        /// <summary>
        /// Works on a copy. The result is visible non-checkbox items in their original order, then
        /// hidden non-checkboxes, then all checkboxes. A hidden checkbox is moved twice but still
        /// appears only once, because Remove takes the single existing copy before each Add.
        /// </summary>
        private List<KeyValuePair<SignatureModel, Annotation>> RaiseUnselectedAnnotation(List<KeyValuePair<SignatureModel, Annotation>> listAnnotaionInPage)
        {
            var result = listAnnotaionInPage.ToList();

            var listUnselested = new List<KeyValuePair<SignatureModel, Annotation>>();
            foreach (var item in listAnnotaionInPage)
            {
                if (item.Key.Show is false)
                    listUnselested.Add(item);
            }

            foreach (var item in listAnnotaionInPage)
            {
                if (item.Value is CheckBoxAnnotaion)
                    listUnselested.Add(item);
            }

            foreach (var unselected in listUnselested)
            {
                result.Remove(unselected);
                result.Add(unselected);
            }

            return result;
        }

        private void DrawContentPage(int indexPage, PointF locationDraw, SizeF sizePageMatchScale, Canvas canvas)
        {
            // GetPage may return null while a page is not rendered yet. The page area is then left
            // undrawn, but its frame is still recorded so taps still hit test.
            var bitmap = _pdfInfo.PdfFile.GetPage(indexPage);
            RectF dstPage = new (locationDraw.X,
                            locationDraw.Y,
                            sizePageMatchScale.Width + locationDraw.X,
                            sizePageMatchScale.Height + locationDraw.Y);

            if (bitmap is not null)
            { 
                var src = new Rect(0, 0, bitmap.Width, bitmap.Height);

                // The page rect is filled with BitmapPaint first, and the bitmap is drawn over it.
                canvas.DrawRect(dstPage, _pdfInfo.PdfPaint.BitmapPaint);
                canvas.DrawBitmap(bitmap, src, dstPage, _pdfInfo.PdfPaint.BitmapPaint);
            }

            // The stored rect holds the page's left, top, right and bottom edges on screen. Hit
            // testing in GetAnnotaionSelected uses these rects as they are.
            _pageShowningCurrent.Add(indexPage, new RectF(locationDraw.X,
                                                                 locationDraw.Y,
                                                                 dstPage.Right,
                                                                 dstPage.Bottom));

            //paint background behind page size.
            canvas.DrawRect(0,
                            Java.Lang.Math.Max(0, dstPage.Top),
                            dstPage.Left,
                            dstPage.Bottom,
                            _pdfInfo.PdfPaint.BackgroundPaint);
            // Background strips left and right of the page cover whatever was drawn there before;
            // the top is clamped to 0.
            canvas.DrawRect(dstPage.Right,
                            Java.Lang.Math.Max(0, dstPage.Top),
                            _pdfInfo.CanvasSize.Width,
                            dstPage.Bottom,
                            _pdfInfo.PdfPaint.BackgroundPaint);

            if (indexPage != 0)
                canvas.DrawLine(0,
                                dstPage.Top,
                                _pdfInfo.CanvasSize.Width,
                                dstPage.Top,
                                _pdfInfo.PdfPaint.SeparatorPaint);
        }

        private void OnscrollIndicatorNotificationHidden(object sender, EventArgs e)
        {
            // Redraws so the hidden indicator leaves the screen.
            ReDraw();
        }

        #region IOnTapListener
        public void OnDoubleTap(float x, float y)
        {
            // At exactly MaxScale a double tap goes to MinScale; at any other scale it goes to
            // MaxScale. The target becomes a factor of the current scale; e.g. 1.5 toward 3 gives
            // factor 2 around the tap point.
            var scaleTarget = _pdfInfo.PdfScale.CurrentScale == _pdfInfo.PdfScale.MaxScale ?
                              _pdfInfo.PdfScale.MinScale:
                              _pdfInfo.PdfScale.MaxScale;

            OnScale(scaleTarget / _pdfInfo.PdfScale.CurrentScale, x, y);
        }

        public void OnSingleTap(float fingerX, float fingerY)
        {
            //notify point tap to view
            if(SingleTapped is not null)
            {
                //delegate
                SingleTapped?.Invoke(this, new PointF(fingerX, fingerY));
                // Redraws after the subscriber runs, so changes it makes show at once.
                ReDraw();
                return;
            }

            var pdfAnnotaion = GetAnnotaionSelected(fingerX, fingerY);
            if (pdfAnnotaion is not null)
            {
                // Read-only annotations ignore taps and raise no event.
                if (pdfAnnotaion.ReadOnly) return;

                // Finds the model by looking up the annotation in the map.
                var sourceSignture = _annotationMaps.FirstOrDefault(t => t.Value.Equals(pdfAnnotaion)).Key;
                if (sourceSignture is null) return;

                if (pdfAnnotaion is CheckBoxAnnotaion)
                {
                    // Checkbox state toggles before AnnotationTapped is raised, so handlers see
                    // the new value.
                    sourceSignture.Checked = !sourceSignture.Checked;
                    ReDraw();
                }

                //notify annotaion tapped to view
                AnnotationTapped?.Invoke(this, sourceSignture);
            }
        }

        /// <summary>
        /// Tests only the pages drawn in the last frame. Within a page the reordered list is walked
        /// backwards, so the annotation drawn on top wins. A page with no hit lets the search go on
        /// to the next page.
        /// </summary>
        private Annotation GetAnnotaionSelected(float fingerX, float fingerY)
        {
            foreach (var (indexPage, framePage) in _pageShowningCurrent)
            {
                //search page current
                if (_pdfInfo.CheckInSide(framePage, fingerX, fingerY))
                {
                    //search annotaion on page
                    var listTarget = _annotationMaps
                                        .Where(t => t.Key.IndexPage == indexPage)
                                        .ToList();

                    if (listTarget is null)
                        return null;

                    listTarget = RaiseUnselectedAnnotation(listTarget);
                    for (var j = listTarget.Count - 1; j >= 0; j--)
                    {
                        var item = listTarget[j];
                        var annotaion = item.Value;

                        //scale to view size
                        var width = _pdfInfo.PdfScale.CurrentScale
                                   * annotaion.Bounds.Width()
                                   * PdfFile.RENDERER_QUALITY;

                        var height = _pdfInfo.PdfScale.CurrentScale
                                   * annotaion.Bounds.Height()
                                   * PdfFile.RENDERER_QUALITY;

                        var left = framePage.Left + annotaion.Bounds.Left
                                                * PdfFile.RENDERER_QUALITY
                                                * _pdfInfo.PdfScale.CurrentScale;

                        var top = framePage.Top + annotaion.Bounds.Top
                                                * PdfFile.RENDERER_QUALITY
                                                * _pdfInfo.PdfScale.CurrentScale;

                        var right = left + width;
                        var bottom = top + height;

                        var frame = new RectF(left, top, right, bottom);
                        if (_pdfInfo.CheckInSide(frame, fingerX, fingerY))
                        {
                            return annotaion;
                        }
                    }
                }
            }

            return null;
        }

        public void AddAnnotaionFormSource(SignatureModel sourceModel, Annotation annotation)
        {
            // Null annotations are not stored. A model that is already a key makes Dictionary.Add
            // throw.
            if (annotation is null)
                return;

            _annotationMaps.Add(sourceModel, annotation);
        }

        #endregion

        /// <summary>
        /// Compare-and-set: the state changes only if it still equals stateCurrent. Leaving Loading
        /// renews the loading-draw token even when the switch does not happen, e.g. when a cleared
        /// file already set Empty.
        /// </summary>
        private void ChangeStateView(StateView stateCurrent, StateView target)
        {
            if (stateCurrent == StateView.Loading)
                CancelTask(ref _drawMessageLoadingCts);

            if (_stateView == stateCurrent)
                _stateView = target;
        }

        private void NotifyPdfLoaded()
        {
            // Listeners are told before the state becomes Showning.
            _onPdfLoadListener?.OnLoaded();
            DocumentLoaded?.Invoke(this, true);
        }

        private void ResetStateView()
        {
            _stateView = StateView.Empty;
        }

        /// <summary>
        /// By default the cancelled source is replaced by a fresh one for later use; with isRefresh
        /// false the cancelled source stays.
        /// </summary>
        private void CancelTask(ref CancellationTokenSource cancellationTokenSource, bool isRefresh = true)
        {
            cancellationTokenSource?.Cancel();
            if (isRefresh)
                cancellationTokenSource = new CancellationTokenSource();
        }

        #region IOnScrollListener
        public bool OnDrag(MotionEvent eStart, MotionEvent eCurrent, float deltaX, float deltaY)
        {
            // Returning false leaves the drag unconsumed while no valid document is shown.
            if (_pdfInfo.IsVaild(_stateView) is false)
                return false;
         
            _pdfInfo.AdjustOffset(deltaX, deltaY);
            LoadPageAndRedraw(true);
            return true;
        }

        public void OnUp(float fingerX, float fingerY)
        {
        }

        public void OnDown(float fingerX, float fingerY)
        {
        }

        public void OnFling(float currentX, float currentY, float finalX, float finalY)
        {
            // A fling is finished when the current point equals the final one. Repeated final
            // callbacks after that are ignored.
            bool isFinished = currentX == finalX && currentY == finalY;
            if (isFinished && !_gestureInfo.Flinging)
                return;

            // On the final step Flinging is cleared first, so LoadPageAndRedraw(false) requests
            // pages without invalidating; OnFlingPaused forces a redraw.
            _gestureInfo.Flinging = !isFinished;
            UpdateOffsetAndRedraw(currentX, currentY);
        }

        public void OnFlingPaused()
        {
            _gestureInfo.Flinging = false;
            LoadPageAndRedraw(true);
        }

        #endregion

        #region IOnScaleListener
        public void OnScale(float scaleFactor, float focusX, float focusY)
        { 
            // _pdfInfo applies the factor around the focus point; then the visible pages are
            // re-requested.
            _ = _pdfInfo.OnScale(scaleFactor, focusX, focusY);
            LoadPageAndRedraw(true);
        }

        #endregion

        public void JumpToPage(int pageNumber)
        {
            if (pageNumber < 0 || pageNumber >= _pdfInfo.PdfFile.PageCount)
                return;

            // Keeps the current scale and X offset. The offset is pageNumber ×
            // GetTotatHeightMatchScale; e.g. page 3 with 1200 gives 3600.
            _pdfInfo.SetOffsetY(pageNumber * _pdfInfo.PdfFile.GetTotatHeightMatchScale(_pdfInfo.PdfScale.CurrentScale));
            LoadPageAndRedraw(true);
        }

        public void LoadFristPages()
        {
            var from = 0;
            // Requests from page 0 up to what is visible at offset 0, using a separate listener
            // built with true. The task is not stored in _renderTask, so later requests do not
            // cancel it.
            var to = _pdfInfo.GetPageTo(from, 0);

            _pdfInfo.PdfFile.GetPageTask(from, to, new OnPdfPageRenderListener(this, true));
        }

        public void LoadPageCompleted()
        {
            NotifyPdfLoaded();
            // Only switches if the state is still Loading, then requests the visible pages and
            // redraws.
            ChangeStateView(StateView.Loading, StateView.Showning);
            LoadPageAndRedraw(true);
        }

        private void UpdateOffsetAndRedraw(float newOffsetX, float newOffsetY)
        {
            _pdfInfo.SetOffset(newOffsetX, newOffsetY);
            // Not forced, so a redraw happens only while a fling is running.
            LoadPageAndRedraw(false);
        }

        private void LoadPageAndRedraw(bool forceDraw)
        {
            var from = _pdfInfo.GetPageFrom(_pdfInfo.OffSetPage.Y);
            var to = _pdfInfo.GetPageTo(from, _pdfInfo.OffSetPage.Y);

            // Only the newest visible range is kept rendering. PdfFile must be set before this is
            // called.
            _renderTask?.Cancel(true);
            _renderTask = _pdfInfo.PdfFile.GetPageTask(from, to, _onPdfPageRenderListener);

            if (forceDraw || _gestureInfo.Flinging)
            {
                Invalidate();
            }
        }

        public void ReDraw(bool ortherThead = false)
        {
            // Invalidate must run on the UI thread; PostInvalidate queues the redraw from any
            // other thread.
            if (ortherThead)
                PostInvalidate();
            else
                Invalidate();
        }


        //source
        public async Task ApplyAnnotaion(List<SignatureModel> signatureModels)
        {
            // Stale annotations are removed even when no document is loaded; nothing new is built
            // until one is.
            RemoveAnotaionNotUsed(signatureModels);
            if(_pdfInfo.HasDocument() is false)
                return;

            for (var i = 0; i < signatureModels.Count; i++)
            {
                var sourceSingture = signatureModels[i];
                
                // A model already in the map keeps its existing annotation, so later style changes
                // on that model are not applied.
                if(_annotationMaps.FirstOrDefault(t => t.Key == sourceSingture).Value is null)
                {
                    //create source singutre
                    var height = _pdfInfo.PdfFile.SizePages[sourceSingture.IndexPage].Height
                                 / PdfFile.RENDERER_QUALITY;

                    var signature = signatureModels[i];
                    var ratioTop = height - (signature.Location.Y + signature.Location.Height);

                    var boundTopLefts = new RectF((float)signature.Location.X, (float)ratioTop,
                                                  (float)signature.Location.X + (float)signature.Location.Width, (float)ratioTop + (float)signature.Location.Height);

                    //create annotaion
                    Annotation annotation = null;
                    switch (signature.Type)
                    {
                        case SignatureType.Text:
                        case SignatureType.AverageBase64:
                            var titleStyle = new StyleAnnotation()
                            {
                                GravityAlignment = GravityFlags.Center,
                                Text = signature.Title,
                                BackgroundColor = signature.TitleBackgroundColor.ToPlatform(),
                                TextColor = signature.TitleColor.ToPlatform(),
                                BorderWidth = 0,
                                FontSize = signature.TitleFontSize,
                                IsMultiLine = signature.IsMultiline
                            };

                            var contentStyle = new StyleAnnotation()
                            {
                                GravityAlignment = GravityFlags.Left | GravityFlags.CenterVertical,
                                Text = signature.Content,
                                BackgroundColor = signature.ContentBackgroundColor.ToPlatform(),
                                TextColor = signature.ContentColor.ToPlatform(),
                                BorderWidth = 1,
                                BorderColor = signature.TitleBackgroundColor.ToPlatform(),
                                FontSize = signature.ContentFontSize,
                                Padding = 1,
                                IsMultiLine = signature.IsMultiline
                            };

                            // The bound is fitted using the content style when Content has text,
                            // otherwise the title style.
                            var frameText = string.IsNullOrEmpty(sourceSingture.Content)
                               ? TextAnnotation.GetBoundThatFitsHeight(boundTopLefts, Context, titleStyle)
                               : TextAnnotation.GetBoundThatFitsHeight(boundTopLefts, Context, contentStyle);


                            var titleAnnotaion = new TextAnnotation(Context, 
                                                                    signature.IndexPage, 
                                                                    frameText, 
                                                                    titleStyle, 
                                                                    contentStyle
                                                                   );

                            annotation = titleAnnotaion;
                            titleAnnotaion.SetMultiline();
                            AddAnnotaionFormSource(signature, titleAnnotaion);
                            break;

                        case SignatureType.Image:
                            //validate bitmap
                            Bitmap bitmap = null;
                            if (signature.Source is not null)
                            {
                                // Waits for the image source to become base64 before decoding. A
                                // null Source leaves the bitmap null, and then the Show case of
                                // OnDraw draws nothing for this image.
                                var bytes = Base64.Decode(await Base64Utilities.ImageSourceToBase64(signature.Source), Base64Flags.Default);
                                bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                            }

                            var titleSigntureStyle = new StyleAnnotation()
                            {
                                Text = signature.Title,
                                GravityAlignment = GravityFlags.Center,
                                BackgroundColor = signature.TitleBackgroundColor.ToPlatform(),
                                TextColor = signature.TitleColor.ToPlatform(),
                                BorderWidth = 0,
                                FontSize = signature.TitleFontSize
                            };

                            var bitmapStyle = new BitmapStyleAnnotation()
                            {
                                BorderWidth = 1,
                                BorderColor = titleSigntureStyle.BackgroundColor,
                                Bitmap = bitmap,
                                Padding = 3
                            };

                            var bitmapAnnotaion = new BitmapAnnotation(Context, signature.IndexPage, boundTopLefts, titleSigntureStyle, bitmapStyle);
                            annotation = bitmapAnnotaion;

                            AddAnnotaionFormSource(signature, bitmapAnnotaion);
                            break;

                        case SignatureType.Checkbox:
                            var styleContainer = new StyleAnnotation()
                            {
                                BackgroundColor = signature.TitleBackgroundColor.ToPlatform(),
                                BorderWidth = (int)signature.BorderWidth.DpToPixels(),
                                FontSize = signature.TitleFontSize
                            };

                            var styleIcon = new StyleAnnotation()
                            {
                                BackgroundColor = signature.TitleBackgroundColor.ToPlatform(),
                                BorderWidth = (int)signature.BorderWidth.DpToPixels(),
                                BorderColor = signature.TitleBackgroundColor.ToPlatform(),
                            };

                            var checkbox = new CheckBoxAnnotaion(Context, signature.IndexPage, boundTopLefts, styleContainer, styleIcon);
                            annotation = checkbox;

                            AddAnnotaionFormSource(signature, checkbox);
                            break;
                    }

                    // Types not handled above create no annotation. ReadOnly is overridden only
                    // when the model sets IsReadOnly.
                    if (annotation is not null)
                    {
                        //update setting
                        if (sourceSingture.IsReadOnly.HasValue)
                            annotation.ReadOnly = sourceSingture.IsReadOnly.Value;
                    }
                }
            }

            // Invalidate runs on the calling thread, so this method is expected to finish on the
            // UI thread.
            ReDraw();
        }

        private void RemoveAnotaionNotUsed(List<SignatureModel> sourceSingtures)
        {
            // Keys are collected first because the dictionary cannot be changed while it is being
            // enumerated.
            var listRemove = new List<SignatureModel>();
            foreach (var item in _annotationMaps)
            {
                if(sourceSingtures.FirstOrDefault(t => t == item.Key) == null)
                {
                    listRemove.Add(item.Key);
                }
            }
            
            foreach (var item in listRemove)
            {
                if (_annotationMaps.TryGetValue(item, out var annotationRemove))
                {
                    // Child resources are disposed before the annotation itself.
                    annotationRemove.DisposeChildrens();
                    annotationRemove.Dispose();
                }

                _annotationMaps.Remove(item);
            }

            listRemove = null;
        }

        protected override void Dispose(bool disposing)
        {
            // The view is disposed first; a full CleanUp follows only for managed disposal.
            base.Dispose(disposing);
            if (disposing)
                CleanUp(true);
        }

        public void CleanUp(bool disposing = false)
        {
            // With disposing false the tokens are cancelled and renewed so a new load can use
            // them; with true they are cancelled for good.
            CancelTask(ref _initDocumentCts, !disposing);
            CancelTask(ref _drawMessageLoadingCts, !disposing);
            if (disposing)
            {
                // Final teardown: unsubscribes, disposes the indicator, drops the page and
                // annotation maps, cancels rendering and releases the file.
                _scrollIndicator.NotificationHidden -= OnscrollIndicatorNotificationHidden;
                _scrollIndicator.Dispose();
                _pageShowningCurrent.Clear();
                _annotationMaps?.Clear();
                _renderTask?.Cancel(true);
                _pdfInfo.PdfFile = null;
            }
        }
    }
}
