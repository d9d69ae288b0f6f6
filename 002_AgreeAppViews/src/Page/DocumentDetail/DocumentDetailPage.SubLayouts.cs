/*
 * Builds the document detail page's signer-change inputs in code and wires their focus, keyboard
 * and property events. The constructor gives three bindable stacks their item templates.
 * InitAllSubLayouts adds the picker, entries, warning label and comment layout to gridContent,
 * using one field as a guard so this happens once. SubscribeEvents attaches handlers directly to
 * those controls, so it must run after they exist. Focus handlers start and stop keyboard
 * listening, and the keyboard-showing handler scrolls the focused input into view.
 */
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.ViewModel.DocumentDetail;
using Prism.Navigation;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class DocumentDetailPage : PageBase
{
    /// <summary>
    /// These three services are resolved from the container when the fields are initialized, which
    /// happens before the constructor body and InitializeComponent run.
    /// </summary>
    private readonly IAnalyticsService _analyticsService = Ioc.Current.Resolve<IAnalyticsService>();
    private readonly INavigationInternalService _navigationInternalService = Ioc.Current.Resolve<INavigationInternalService>();
    private readonly IKeyboardNotifications _keyboardNotifications = Ioc.Current.Resolve<IKeyboardNotifications>();
    private Entry _entryDestinationSignerName;
    private Entry _entryDestinationSignerEmailOrSMS;
    private Border _boxBorderEntryDestinationEmailOrSMS;
    private Label _lbInvalidEmailFormat;
    private BorderPicker _certifiedUserPicker;
    private Image _imgDownArrowPickerCertifiedUser;
    private Label _lbChangeSignerCommentEnvelope;
    private Border _borderChangeSignerCommentEnvelope;
    private CustomEditor _editorChangeSignerCommentEnvelope;
    private bool _beginDestroying;

    /// <summary>
    /// This is null when BindingContext is not a DocumentDetailPageViewModel, and the focus
    /// handlers below dereference it without a check.
    /// </summary>
    private DocumentDetailPageViewModel ViewModel => BindingContext as DocumentDetailPageViewModel;

    public DocumentDetailPage()
    {
        InitializeComponent();
        // The signer, document and approver rows are built in code (DocumentDetailTemplate,
        // DetailRowTemplate, DetailGridBuilder).
        BindableLayout.SetItemTemplate(stackSigners, new DataTemplate(() => new DocumentDetailTemplate().LoadDataTemplate()));
        // The row template receives this page instance, while the signer template is built without
        // one.
        BindableLayout.SetItemTemplate(stackDocuments, new DataTemplate(() => new DetailRowTemplate(this).LoadDataTemplate()));
        // The page reaches DetailGridBuilder through parentValues, as its first and only element.
        BindableLayout.SetItemTemplate(stackApprovers, new DataTemplate(() => new DetailGridBuilder { parentValues = new object[] { this } }.LoadDataTemplate()));
    }

    private sealed partial class DetailGridBuilder
    {
        internal object[] parentValues;
    }

    /// <summary>
    /// Adds the signer-change controls to gridContent once; later calls find them in place.
    /// </summary>
    private void InitAllSubLayouts()
    {
        // This field is set by the fourth step below, so a second call returns early instead of
        // adding duplicate children to gridContent.
        if (_entryDestinationSignerEmailOrSMS != null)
            return;
        AddCertifiedUsersPicker();
        AddImageArrowForCertifiedUsersPicker();
        AddEntryDestinationSignerName();
        AddEntryDestinationSignerEmailOrSMS();
        AddLabelInvalidEmailFormat();
        AddLayoutChangeSignerCommentForEnvelope();
    }

    private void AddEntryDestinationSignerName()
    {
        // Font size and height are scaled through DynamicSize rather than fixed, and MaxLength
        // caps the typed name at 255 characters.
        _entryDestinationSignerName = new Entry
        {
            BackgroundColor = Styles.Colors.GridBackgroundWhite,
            Placeholder = AppResources.DocumentDetail_DestinationSignerNamePlaceHolder,
            PlaceholderColor = Styles.Colors.TextColorPlaceholder,
            FontSize = DynamicSize.CalculateSize(14),
            HeightRequest = DynamicSize.CalculateSize(46),
            MaxLength = 255,
        };
        _entryDestinationSignerName.Effects.Add(new BorderEntryEffect());
        // The attached effect is then told to draw the entry without a border.
        BorderEntryEffect.SetIsBorderless(_entryDestinationSignerName, true);
        // The path resolves against the binding context the entry inherits from the page once it
        // is added to gridContent, and Entry.Text binds two ways by default.
        _entryDestinationSignerName.SetBinding(Entry.TextProperty, nameof(ViewModel.DestinationSignerName));
        _entryDestinationSignerName.SetBinding(IsEnabledProperty, nameof(ViewModel.IsEnabledReAssign));
        _entryDestinationSignerName.SetBinding(IsVisibleProperty, nameof(ViewModel.VisibleReAssign));
        // The entry sits in row 23 and, with a span of 5 from column 1, covers columns 1 through
        // 5.
        Grid.SetRow(_entryDestinationSignerName, 23);
        Grid.SetColumn(_entryDestinationSignerName, 1);
        Grid.SetColumnSpan(_entryDestinationSignerName, 5);
        gridContent.Children.Add(_entryDestinationSignerName);
    }

    /// <summary>
    /// Subscribes once per call: handlers from an earlier call are removed first.
    /// </summary>
    private void SubscribeEvents()
    {
        // Without this, a second call would attach every handler again, and each event would run
        // its handler twice.
        UnsubscribeEvents();
        _keyboardNotifications.KeyboardShowing += EntriesKeyboardShowing;
        _entryAccessCode.PropertyChanged += EntryAccessCodePropertyChanged;
        _entryDestinationSignerName.PropertyChanged += EntryDestinationSignerNamePropertyChanged;
        _entryDestinationSignerEmailOrSMS.PropertyChanged += EntryDestinationSignerEmailOrSMSPropertyChanged;
        _entryDestinationSignerName.Focused += EntryDestinationSignerNameFocused;
        _entryDestinationSignerName.Unfocused += EntryDestinationSignerNameUnfocused;
        _entryDestinationSignerEmailOrSMS.Focused += EntryDestinationSignerEmailOrSMSFocused;
        _entryDestinationSignerEmailOrSMS.Unfocused += EntryDestinationSignerEmailOrSMSUnfocused;
        _editorChangeSignerCommentEnvelope.Focused += EditorChangeSignerCommentEnvelopeFocused;
        _editorChangeSignerCommentEnvelope.Unfocused += EditorChangeSignerCommentEnvelopeUnfocused;
    }

    /// <summary>
    /// Scrolls the focused input above the keyboard.
    /// </summary>
    private async void EntriesKeyboardShowing(object sender, KeyboardShownEventArgs e)
    {
        // The property pattern matches only a non-null result, so nothing scrolls when no input
        // has focus.
        if (GetFocusedInputView() is { } input)
            await scrollView.ScrollToAsync(input, ScrollToPosition.MakeVisible, true);
    }

    private void EntryAccessCodePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Other property changes are ignored, and the background is white when the entry is
        // enabled and gray when it is disabled.
        if (e.PropertyName == "IsEnabled" && sender is Entry entry)
            entry.BackgroundColor = entry.IsEnabled ? Styles.Colors.GridBackgroundWhite : Styles.Colors.ButtonBackgroundGray;
    }

    /// <summary>
    /// The name entry shares the email or SMS entry's property-changed handling.
    /// </summary>
    private void EntryDestinationSignerNamePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        => EntryDestinationSignerEmailOrSMSPropertyChanged(sender, e);

    /// <summary>
    /// Focus and unfocus pair up, so keyboard listening runs only while this entry has focus.
    /// </summary>
    private void EntryDestinationSignerNameFocused(object sender, FocusEventArgs e) => _keyboardNotifications.StartListening();

    private void EntryDestinationSignerNameUnfocused(object sender, FocusEventArgs e) => _keyboardNotifications.StopListening();

    private void EntryDestinationSignerEmailOrSMSFocused(object sender, FocusEventArgs e)
    {
        // The format warning is hidden as soon as editing starts, so a stale warning does not stay
        // on screen while the user types.
        ViewModel.VisibleInvalidEmailFormat = false;
        _keyboardNotifications.StartListening();
    }

    /// <summary>
    /// The address is checked when the entry is left, so the warning shows before sending.
    /// </summary>
    private void EntryDestinationSignerEmailOrSMSUnfocused(object sender, FocusEventArgs e)
    {
        // Validation runs before listening stops and sets the view model's state, which the
        // warning label can bind to.
        ViewModel.ValidateDestinationSignerEmailOrSMS();
        _keyboardNotifications.StopListening();
    }

    private void EditorChangeSignerCommentEnvelopeFocused(object sender, FocusEventArgs e) => _keyboardNotifications.StartListening();

    private void EditorChangeSignerCommentEnvelopeUnfocused(object sender, FocusEventArgs e) => _keyboardNotifications.StopListening();

    /// <summary>
    /// After signing the inputs of the earlier layout are cleared; the view model has already hidden them.
    /// </summary>
    private void UpdateLayoutSignatureCompleted()
    {
        // Running this first makes sure the bound inputs exist before their values are cleared.
        InitAllSubLayouts();
        // The chained assignment runs right to left and sets all three properties to null, and the
        // two-way bindings then empty the entries.
        ViewModel.AccessCode = ViewModel.DestinationSignerName = ViewModel.DestinationSignerEmailOrSMS = null;
    }

    /// <summary>
    /// A focused input is briefly disabled on leaving, which closes the keyboard.
    /// </summary>
    public override async void OnNavigatedFrom(INavigationParameters parameters)
    {
        // The base handling runs first, and because the method is async void, the caller does not
        // wait for the delayed re-enable.
        base.OnNavigatedFrom(parameters);
        await DisableFocusedInputBriefly();
    }
}
