/*
 * Drives a signature-drawing page: it holds the drawn strokes and pen settings the view binds to,
 * keeps a stack of removed strokes for undo and redo, and decides how the page closes.
 * OnNavigatedTo reads navigation parameters to choose between a handwritten imprint mode and a
 * handwritten signature mode, and may restore strokes sent as JSON. DoneCommand turns the view's
 * image into Base64. In imprint mode it registers that image through ISignatureService and reacts
 * to the result; otherwise it returns the image, and from the middle page the strokes JSON, when
 * closing. Every command first checks the shared IsBusy flag so a repeated tap is ignored, and
 * every close call goes through _signaturePadCloseableService.
 */
using System.IO;
using System.Numerics;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.MenuTablet;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Page.PreviewDocuments;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Logics.Service.Interfaces.Loading;
using Prism.Commands;
using Prism.Dialogs;
using Newtonsoft.Json;
using Prism.Common;
using Prism.Navigation;
using SignaturePad;

using AgreeApp.Logics.Service.Interfaces.Common;
using IOPath = System.IO.Path;

namespace AgreeApp.Views.ViewModel.SignaturePad
{
    public class SignaturePadPageViewModel : ViewModelBase, IClosable
    {
        /// <summary>
        /// Nothing in this class assigns this field, yet every close path calls it; Cancel, the
        /// imprint branch of Done and CloseAsync return early when it is null.
        /// </summary>
        public ISignaturePadCloseableService _signaturePadCloseableService;
        /// <summary>
        /// Callback invoked after Strokes is replaced from code (restore, undo, redo, reset), so a
        /// subscriber can redraw from the new list.
        /// </summary>
        public Action UpdateStrokes;
        /// <summary>
        /// Holds strokes taken off by undo, most recent on top; redo pops from it and a full reset
        /// clears it.
        /// </summary>
        private Stack<Stroke> _stackUndo;
        private readonly ISignatureService _signatureService;
        /// <summary>
        /// Token for the current imprint registration; each Done in imprint mode cancels the
        /// previous one before starting a new call.
        /// </summary>
        private CancellationTokenSource _imprintCts;
        private readonly IExtendedPageDialogService _extendedPageDialogService;
        private readonly IAnalyticsService _analyticsService;
        private readonly IMenuTabletService _menuTabletService;

        /// <summary>
        /// When set from navigation, a successful imprint registration is also made the default
        /// imprint.
        /// </summary>
        private bool _needUpdateDefault;
        /// <summary>
        /// Set only when the pad is opened with the mode flag false; it makes Cancel, Done and
        /// CloseAsync pass 2 instead of 1 to Close, and makes Done send the strokes JSON.
        /// </summary>
        private bool _isFromSigntureMiddlePage;
        /// <summary>
        /// Distance used by RemoveStrokesWhite; it is recomputed from StrokeWidth and keeps its
        /// last value, starting at 0, for widths the switch does not list.
        /// </summary>
        private int _distanceWidthStroke;

        public bool ShowFeature { get => _showFeature; set => SetProperty(ref _showFeature, value); }
        private bool _showFeature;
        public bool IsEnabledUndo { get => _isEnabledUndo; set => SetProperty(ref _isEnabledUndo, value); }
        private bool _isEnabledUndo;
        public bool IsEnabledRedo { get => _isEnabledRedo; set => SetProperty(ref _isEnabledRedo, value); }
        private bool _isEnabledRedo;
        public float StrokeWidth
        {
            get => _strokeWidth;
            set => SetProperty(ref _strokeWidth, value);
        }

        private float _strokeWidth;

        public Color StrokeColor
        {
            get => _strokeColor;
            set => SetProperty(ref _strokeColor, value);
        }

        private Color _strokeColor;

        /// <summary>
        /// Assigning this list also refreshes the undo and redo enabled flags.
        /// </summary>
        public IEnumerable<Stroke> Strokes
        {
            get => _strokes;
            set
            {
                SetProperty(ref _strokes, value);
                UpdateStateToolsWithStrokes();
            }
        }

        private IEnumerable<Stroke> _strokes;

        /// <summary>
        /// Undo is enabled when at least one stroke is on the pad, and redo when the undo stack
        /// holds a stroke. Callers fill or empty the stack before they assign Strokes, so the flags
        /// reflect the new state.
        /// </summary>
        private void UpdateStateToolsWithStrokes()
        {
            if (Strokes != null && Strokes.Count() > 0)
            {
                IsEnabledUndo = true;
            }
            else
            {
                IsEnabledUndo = false;
            }

            if (_stackUndo != null && _stackUndo.Count() > 0)
            {
                IsEnabledRedo = true;
            }
            else
            {
                IsEnabledRedo = false;
            }
        }

        public bool IsHandWriten { get => _handWriten; set => SetProperty(ref _handWriten, value); }
        private bool _handWriten;

        public bool IsPushFromPreviewDocument { get => _isPushFromPreviewDocument; set => SetProperty(ref _isPushFromPreviewDocument, value); }
        private bool _isPushFromPreviewDocument;

        public string CompleteTextButton { get => _completeTextButton; set => SetProperty(ref _completeTextButton, value); }

        private string _completeTextButton;

        public string TitleHandWritten { get => _titleHandWritten; set => SetProperty(ref _titleHandWritten, value); }

        private string _titleHandWritten;

        public string TextButtonChangeTypeSignature { get => _textButtonChangeTypeSignature; set => SetProperty(ref _textButtonChangeTypeSignature, value); }

        private string _textButtonChangeTypeSignature;

        public bool IsVisibleButtonChangeTypeSignature
        {
            get => _isVisibleButtonChangeTypeSignature;
            set => SetProperty(ref _isVisibleButtonChangeTypeSignature, value);
        }

        private bool _isVisibleButtonChangeTypeSignature;

        public bool IsErasing { get => _isErasing; set => SetProperty(ref _isErasing, value); }
        private bool _isErasing;

        /// <summary>
        /// Width 5 and black match the values ChangeSizeCommand sets for "Medium" and for leaving
        /// the eraser.
        /// </summary>
        public SignaturePadPageViewModel(ISignatureService signatureService
                                        , IExtendedPageDialogService extendedPageDialogService
                                        , IAnalyticsService analyticsService
                                        , IMenuTabletService menuTabletService)
        {
            StrokeWidth = 5;
            StrokeColor = Colors.Black;
            _stackUndo = new Stack<Stroke>();
            _signatureService = signatureService;
            _extendedPageDialogService = extendedPageDialogService;
            _analyticsService = analyticsService;
            _menuTabletService = menuTabletService;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // The mode flag: true opens the imprint creation mode with a visible switch button,
            // false opens the signature mode reached from the middle page.
            if (parameters.ContainsKey(ParameterKey.KeyTedToSignaturePad))
            {
                IsHandWriten = parameters.GetValue<bool>(ParameterKey.KeyTedToSignaturePad);
                if (IsHandWriten)
                {
                    CompleteTextButton = AppResources.DocState_Completed;
                    TitleHandWritten = AppResources.ImprintSignatureCreation;
                    TextButtonChangeTypeSignature = AppResources.CreateImprintWithText;
                    IsVisibleButtonChangeTypeSignature = true;
                }
                else
                {
                    _isFromSigntureMiddlePage = true;
                    CompleteTextButton = AppResources.SignWithThis;
                    TitleHandWritten = AppResources.HandwrittenSignature;
                    TextButtonChangeTypeSignature = AppResources.SelectAnotherImprintSignature;
                }
            }

            if (parameters.ContainsKey(ParameterKey.KeyRequireUpdateDefaultImprint))
            {
                _needUpdateDefault = parameters.GetValue<bool>(ParameterKey.KeyRequireUpdateDefaultImprint);
            }

            // This parameter can override the visibility that the mode branch above set.
            if (parameters.ContainsKey(ParameterKey.KeyFromImprintSelectedDocInPerson) && parameters.TryGetValue(ParameterKey.KeyFromImprintSelectedDocInPerson, out bool result))
            {
                IsVisibleButtonChangeTypeSignature = result;
            }

            if (parameters.ContainsKey(ParameterKey.KeyPushSignaturePadPageInPerson))
            {
                IsPushFromPreviewDocument = true;
            }

            base.OnNavigatedTo(parameters);

            // Strokes are restored only in signature mode. The JSON under this key is the same one
            // DoneCommand writes from the middle page, so a signature can be reopened for editing.
            if (!IsHandWriten && parameters.ContainsKey(ParameterKey.KeyPreviewDocumentEditSignImage) && parameters.TryGetValue<string>(ParameterKey.KeyPreviewDocumentEditSignImage, out string strokeUnSignatureJson) && !string.IsNullOrEmpty(strokeUnSignatureJson))
            {
                IEnumerable<Stroke> strokes = JsonConvert.DeserializeObject<IEnumerable<Stroke>>(strokeUnSignatureJson);

                if (strokes != null)
                {
                    // Assigning Strokes updates the undo state, and UpdateStrokes then lets the
                    // view redraw the restored strokes.
                    Strokes = strokes;
                    UpdateStrokes?.Invoke();
                }
            }
        }

        public DelegateCommand CancelCommand
        {
            get
            {
                // The command is created once on first read and cached in its backing field.
                return _cancelCommand ?? (_cancelCommand = new DelegateCommand(async () =>
                {
                    if (IsBusy) return;
                    IsBusy = true;
                    var param = new NavigationParameters();
                    // Cancel always reports true under this key, whereas DoneCommand puts the
                    // image under the same key.
                    param.Add(ParameterKey.KeyFromToSignaturePad, true);

                    if (_signaturePadCloseableService is null)
                    {
                        return;
                    }
                    // From the middle page, when the pad was pushed from the preview document, the
                    // pages stacked above the preview are removed before closing.
                    if (_isFromSigntureMiddlePage)
                    {
                        if (IsPushFromPreviewDocument)
                        {
                            HandleRemoveIntermediatePagesNotNeeded();
                        }
                        await _signaturePadCloseableService.Close(param, 2);
                    }
                    else
                    {
                        await _signaturePadCloseableService.Close(param, 1);
                    }
                    IsBusy = false;
                }));
            }
        }

        /// <summary>
        /// Handles removing unnecessary pages from the navigation stack when the signature pad page closes,
        /// if the preview document page was pushed earlier.
        /// Removes the pages pushed after the preview document page, keeping the last one.
        /// </summary>
        private void HandleRemoveIntermediatePagesNotNeeded()
        {
            // Works on the live MAUI navigation stack rather than through Prism's navigation
            // service.
            Microsoft.Maui.Controls.Page currentPage = Application.Current.MainPage;

            if (CommonUtilities.IsTablet)
            {
                // Handle for Tablet environment to get current page
                currentPage = currentPage.GetCurrentPage();
            }

            // Example: a stack of Home, Preview, A, B, Pad becomes Preview, A, B, Pad after
            // SkipWhile, then A, B, Pad, then A, B. When no PreviewDocumentPage is in the stack,
            // SkipWhile leaves nothing and the method returns.
            List<Microsoft.Maui.Controls.Page> pagesToRemove = currentPage?.Navigation?.NavigationStack
               .SkipWhile(page => !(page is PreviewDocumentPage)) // Skip the pages before the preview document page.
                .Skip(1) // Skip preview document page
                .SkipLast(1) // Keep the last page in the stack.
                .ToList();

            if (pagesToRemove == null || !pagesToRemove.Any())
            {
                return;
            }

            // Reverse the list so the pages are removed from the top of the stack down.
            pagesToRemove.Reverse();

            foreach (var page in pagesToRemove)
            {
                // Prism's teardown runs on each page before it leaves the stack, so its view model
                // is released as well.
                Prism.Common.MvvmHelpers.DestroyPage(page);
                currentPage.Navigation.RemovePage(page);
            }
        }

        public DelegateCommand<ImageSource> DoneCommand
        {
            get
            {
                // The parameter must be a StreamImageSource, because the converter casts to it.
                return _doneCommand ?? (_doneCommand = new DelegateCommand<ImageSource>(async (imageSign) =>
                {
                    if (IsBusy) return;
                    IsBusy = true;

                    (ImageSource imageSource, string base64) = await ConvertImageSourceToBase64(imageSign);

                    NavigationParameters parameter = new NavigationParameters();
                    // The caller receives a new image source over the copied bytes, not the view's
                    // original source.
                    parameter.Add(ParameterKey.KeyFromToSignaturePad, imageSource);

                    if (IsHandWriten)
                    {
                        // Every imprint is registered under this fixed file name, which is also
                        // sent back to the caller.
                        string fileName = "noname";

                        // cancel previous job
                        _imprintCts?.Cancel();

                        // create new cts
                        _imprintCts = new CancellationTokenSource();

                        if (base64 == null)
                        {
                            IsBusy = false;
                            return;
                        }

                        // Registration gets the Base64 image and can be cancelled by the next Done
                        // through _imprintCts.
                        SignatureRegisterDto regImprintResp = await _signatureService.RegisterImprint(base64, fileName, _imprintCts.Token);

                        // The id and file name are added before the result is checked, so they are
                        // present whatever the outcome.
                        parameter.Add(ParameterKey.KeySignatureToSelectId, regImprintResp.SignatureId);
                        parameter.Add(ParameterKey.KeySignatureToSelectFileName, fileName);
                        if (_signaturePadCloseableService is null)
                        {
                            IsBusy = false;
                            return;
                        }

                        // On Failed or Canceled nothing is shown and the page stays open; control
                        // reaches IsBusy = false after the switch.
                        switch (regImprintResp.ConnectionResult)
                        {
                            case ConnectionResult.Failed:
                                break;
                            case ConnectionResult.Canceled:
                                break;
                            case ConnectionResult.Succeeded:
                                // Only this path closes the pad in imprint mode: the selected id
                                // is added, the default is updated if requested, the flyout is
                                // refreshed, the pad closes with 2, and the creation is logged.
                                if (regImprintResp.IsStatusOk)
                                {
                                    parameter.Add(ParameterKey.KeyImprintToSelectId, regImprintResp?.SignatureId);
                                    if (_needUpdateDefault)
                                    {
                                        await _signatureService.SetDefaultImprint(regImprintResp.SignatureId);
                                    }

                                    _menuTabletService.RequestUpdateUIFlyout("RefreshFlyoutEvent");
                                    await _signaturePadCloseableService.Close(parameter, 2);
                                    _analyticsService.LogCreateSeal("hand_seal");
                                    return;
                                }
                                else
                                {
                                    if (regImprintResp.IsStatusOk)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        // These statuses get their own messages; any other non-OK
                                        // status is handed to ProcessErrorAsync. In each case the
                                        // pad stays open for another try.
                                        if (regImprintResp.Status == "62" || regImprintResp.Status == "1001")
                                        {
                                            await _extendedPageDialogService.DisplayAlertAsync("", AppResources.MaximumRegisterSignaturesMessage, null, AppResources.CloseDialogButton);
                                            break;
                                        }
                                        else if (regImprintResp.Status == "15")
                                        {
                                            await _extendedPageDialogService.DisplayAlertAsync("", AppResources.FileSizeTooLargeMessage, null, AppResources.CloseDialogButton);
                                            break;
                                        }
                                        else
                                        {
                                            await ProcessErrorAsync(regImprintResp, false);
                                            break;
                                        }
                                    }
                                }
                        }
                    }
                    else
                    {
                        if (_isFromSigntureMiddlePage)
                        {
                            // The strokes are serialized so the next open of the pad can restore
                            // them through OnNavigatedTo.
                            string jsonStrokes = JsonConvert.SerializeObject(Strokes);

                            if (!string.IsNullOrEmpty(jsonStrokes))
                            {
                                parameter.Add(ParameterKey.KeyPreviewDocumentEditSignImage, jsonStrokes);
                            }
                            await _signaturePadCloseableService.Close(parameter, 2);
                        }
                        else
                        {
                            await _signaturePadCloseableService.Close(parameter, 1);
                        }
                    }

                    IsBusy = false;
                }));
            }
        }

        /// <summary>
        /// Reads the whole stream into a byte array, then returns a fresh source plus the Base64
        /// text of the same bytes; for example 3 bytes give 4 Base64 characters.
        /// </summary>
        private async Task<(ImageSource, string)> ConvertImageSourceToBase64(ImageSource source)
        {
            byte[] byteImage;
            var stream = ((StreamImageSource)source).Stream(CancellationToken.None).Result;
            await using (MemoryStream memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                byteImage = memoryStream.ToArray();
            }
            var base64 = Convert.ToBase64String(byteImage);
            // The factory opens a new MemoryStream over the same array on each call, so the
            // returned source can be read more than once.
            return (ImageSource.FromStream(() => new MemoryStream(byteImage)), base64);
        }

        public DelegateCommand GoBackCommand
        {
            get
            {
                return _goBackCommand ?? (_goBackCommand = new DelegateCommand(async () =>
                {
                    if (IsBusy) return;
                    IsBusy = true;
                    var param = new NavigationParameters();

                    // In imprint mode, going back reports true under the pad key and passes 1; in
                    // signature mode it passes 2 with empty parameters.
                    if (IsHandWriten)
                    {
                        param.Add(ParameterKey.KeyFromToSignaturePad, true);
                        await _signaturePadCloseableService.Close(param, 1);
                    }
                    else
                    {
                        await _signaturePadCloseableService.Close(param, 2);
                    }

                    IsBusy = false;
                }));
            }
        }

        public DelegateCommand UndoCommand
        {
            get
            {
                return _undoCommand ?? (_undoCommand = new DelegateCommand(async () =>
                {
                    // The stroke change and the flag updates run on the main thread, since the
                    // view is bound to these properties.
                    await MainThread.InvokeOnMainThreadAsync(() =>
                    {
                        if (IsBusy) return;
                        IsBusy = true;

                        IEnumerable<Stroke> strokes = Strokes;

                        if (strokes != null && strokes.Count() > 0)
                        {
                            Strokes = RemoveStrokesLast(strokes);

                            // Once undo empties the pad, the eraser is turned off, the extra tools
                            // are hidden and the pen goes back to black.
                            if (Strokes.Count() == 0)
                            {
                                IsErasing = false;
                                ShowFeature = false;
                                StrokeColor = Colors.Black;
                            }

                            UpdateStrokes?.Invoke();
                        }

                        IsBusy = false;
                    });
                }));
            }
        }

        /// <summary>
        /// Remove the last stroke and push it onto the undo stack.
        /// </summary>
        /// <param name="strokes"></param>
        /// <returns></returns>
        public IEnumerable<Stroke> RemoveStrokesLast(IEnumerable<Stroke> strokes)
        {
            // The last stroke is pushed before the new list is assigned to Strokes, so the setter
            // sees it and enables redo. Callers pass a non-empty list; an empty one would push
            // null.
            var array = strokes.ToList();
            Stroke lastStroke = strokes.LastOrDefault();
            _stackUndo.Push(lastStroke);
            array.Remove(lastStroke);

            return array;
        }

        public DelegateCommand RedoCommand
        {
            get
            {
                return _redoCommand ?? (_redoCommand = new DelegateCommand(async () =>
                {
                    await MainThread.InvokeOnMainThreadAsync(() =>
                    {
                        if (IsBusy) return;
                        IsBusy = true;
                        IEnumerable<Stroke> strokes = Strokes;
                        // Redo needs a non-null stroke list and at least one stroke on the undo
                        // stack.
                        if (strokes != null && _stackUndo != null && _stackUndo.Count() > 0)
                        {
                            Strokes = AddStrokesLast(strokes);

                            // After a redo the pad has at least one stroke, so the tools are shown
                            // again with the eraser off and a black pen.
                            if (Strokes.Count() > 0)
                            {
                                IsErasing = false;
                                ShowFeature = true;
                                StrokeColor = Colors.Black;
                            }
                            UpdateStrokes?.Invoke();
                        }

                        IsBusy = false;
                    });
                }));
            }
        }

        public DelegateCommand ResetStrokesCommand
        {
            get
            {
                return _resetStrokesCommand ?? (_resetStrokesCommand = new DelegateCommand(async () =>
                {
                    await MainThread.InvokeOnMainThreadAsync(() =>
                    {
                        if (IsBusy) return;
                        IsBusy = true;

                        IEnumerable<Stroke> strokes = Strokes;
                        if (strokes != null && strokes.Count() > 0)
                        {
                            // The undo stack is cleared before Strokes is emptied, so redo cannot
                            // bring back strokes once the pad is reset and the setter disables
                            // both buttons.
                            ResetStackUndoIfNeed();

                            Strokes = RemoveAllStrokes(strokes);

                            if (Strokes.Count() == 0)
                            {
                                IsErasing = false;
                                ShowFeature = false;
                                StrokeColor = Colors.Black;
                            }

                            UpdateStrokes?.Invoke();
                        }

                        IsBusy = false;
                    });
                }));
            }
        }

        /// <summary>
        /// Pop the last undone stroke, if any, and append it to the strokes.
        /// </summary>
        /// <param name="strokes"></param>
        /// <returns></returns>
        public IEnumerable<Stroke> AddStrokesLast(IEnumerable<Stroke> strokes)
        {
            var array = strokes.ToList();

            // With an empty stack the list is returned unchanged.
            if (_stackUndo.Count >= 1)
            {
                var stroke = _stackUndo.Pop();
                array.Add(stroke);
            }

            return array;
        }

        /// <summary>
        /// Return an empty list of strokes.
        /// </summary>
        /// <param name="strokes"></param>
        /// <returns></returns>
        public IEnumerable<Stroke> RemoveAllStrokes(IEnumerable<Stroke> strokes)
        {
            // The result is a new empty list, so a view holding the old list is not emptied by
            // this call.
            var array = strokes.ToList();
            array.Clear();
            return array;
        }

        public void ResetStackUndoIfNeed()
        {
            // Clearing does nothing when the stack is already empty or null.
            if (_stackUndo != null && _stackUndo.Count > 0)
            {
                _stackUndo.Clear();
            }
        }

        /// <summary>
        /// Remove the white strokes are automatically for feature Eraser
        /// </summary>
        /// <param name="strokes"></param>
        /// <returns></returns>
        public IEnumerable<Stroke> RemoveStrokesWhite(Stroke[] strokes)
        {
            // The widths 3, 5 and 7 are the only ones ChangeSizeCommand sets; each maps to the
            // largest distance at which an eraser point is kept.
            _distanceWidthStroke = StrokeWidth switch
            {
                3f => 50,
                5f => 70,
                7f => 90,
                _ => _distanceWidthStroke,
            };

            // White strokes are eraser marks, since EraseCommand switches the pen to white; all
            // other strokes count as ink.
            List<Stroke> whiteStrokes = strokes.Where(i => i.Color == Colors.White).ToList();
            List<Stroke> darkStrokes = strokes.Where(i => i.Color != Colors.White).ToList();

            Point[] darkPoints = GetPoints(darkStrokes).ToArray();

            // Each eraser stroke keeps only points within the distance of some ink point. Example
            // at width 5 (distance 70): an eraser point 60 away from the nearest ink point stays,
            // one 80 away is dropped.
            foreach (Stroke st in whiteStrokes)
            {
                var whitePoints = from wp in st.Points
                                  where darkPoints.Any(dp => wp.Distance(dp) <= _distanceWidthStroke)
                                  select wp;

                // The eraser stroke objects are changed in place, and the same objects are also
                // referred to from the input array.
                st.Points = whitePoints.ToArray();
            }

            // Each white entry in the array, in order, receives the next filtered eraser stroke;
            // this works because both lists were built from the array in the same order and hold
            // the same count.
            for (int i = 0; i < strokes.Count(); i++)
            {
                if (strokes[i]?.Color == Colors.White)
                {
                    Stroke tempStroke = whiteStrokes.FirstOrDefault();
                    strokes[i] = tempStroke;
                    whiteStrokes.RemoveAt(0);
                }
            }

            return strokes;
        }

        IEnumerable<Point> GetPoints(IEnumerable<Stroke> strokes)
        {
            // Flattens every stroke's points into one sequence for the distance checks.
            return strokes.SelectMany(st => st.Points);
        }

        bool IClosable.Close(IDialogParameters parameters)
        {
            // The close runs without being awaited, and the method reports success at once.
            _ = CloseAsync(false);
            return true;
        }

        public async Task CloseAsync(bool animated)
        {
            // Unlike Cancel, this close sends empty parameters with no pad result key.
            NavigationParameters param = new NavigationParameters();
            if (_signaturePadCloseableService is null)
            {
                return;
            }
            if (_isFromSigntureMiddlePage)
            {
                await _signaturePadCloseableService.Close(param, 2);
            }
            else
            {
                await _signaturePadCloseableService.Close(param, 1);
            }
        }

        public DelegateCommand<string> ChangeSizeCommand
        {
            get
            {
                // Any pen size choice also leaves eraser mode and sets the pen to black; a string
                // other than the three listed keeps the current width.
                return _changesizeCommand ?? (_changesizeCommand = new DelegateCommand<string>((para) =>
                {
                    if (IsBusy) return;
                    IsBusy = true;

                    StrokeColor = Colors.Black;
                    IsErasing = false;

                    switch (para)
                    {
                        case "Small":
                            StrokeWidth = 3;
                            break;
                        case "Medium":
                            StrokeWidth = 5;
                            break;
                        case "Bigger":
                            StrokeWidth = 7;
                            break;
                    }

                    IsBusy = false;
                }));
            }
        }

        public DelegateCommand EraseCommand
        {
            get
            {
                return _eraseCommand ?? (_eraseCommand = new DelegateCommand(() =>
                {
                    if (IsBusy) return;
                    IsBusy = true;

                    // Toggles between eraser mode with a white pen and normal drawing with a black
                    // pen.
                    if (!IsErasing)
                    {
                        StrokeColor = Colors.White;
                        IsErasing = true;
                    }
                    else
                    {
                        StrokeColor = Colors.Black;
                        IsErasing = false;
                    }

                    IsBusy = false;
                }));
            }
        }

        public DelegateCommand HardWriteCommand
        {
            get
            {
                return _hardWriteCommand ?? (_hardWriteCommand = new DelegateCommand(() =>
                {
                    if (IsBusy) return;
                    IsBusy = true;

                    // Only the color is reset here; IsErasing keeps its value.
                    StrokeColor = Colors.Black;

                    IsBusy = false;
                }));
            }
        }

        private DelegateCommand _cancelCommand;
        private DelegateCommand<ImageSource> _doneCommand;
        private DelegateCommand _goBackCommand;
        private DelegateCommand _undoCommand;
        private DelegateCommand _redoCommand;
        private DelegateCommand _resetStrokesCommand;
        private DelegateCommand<string> _changesizeCommand;
        private DelegateCommand _eraseCommand;
        private DelegateCommand _hardWriteCommand;
    }
}
