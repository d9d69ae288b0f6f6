/*
 * Builds the reassign-signer part of the document detail page in code and places each control in a
 * fixed row of `gridContent`, mostly spanning columns 1 to 5. Several controls share one cell: a
 * rounded `Border` sits behind a borderless `Entry`, and labels are laid over a picker whose own
 * text is transparent. Because later children of a MAUI `Grid` draw above earlier ones, the order
 * of each `Children.Add` call matters. Visibility is bound to view model flags such as
 * `VisibleReAssign`, so the section shows and hides as a group. The file also routes the hardware
 * back button to the view model and detaches event handlers when the page is destroyed.
 */
using System.ComponentModel;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.ViewModel.DocumentDetail;
using Microsoft.Maui.Controls.Shapes;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class DocumentDetailPage
{
    #region Entry

    #region EntryDestinationEmailOrSMS

    /// <summary>
    /// Creates the email-or-SMS entry together with the white rounded border behind it, and places
    /// both in row 25, columns 1 to 5.
    /// </summary>
    private void AddEntryDestinationSignerEmailOrSMS()
    {
        // Height matches the border's 46 scaled units, so the entry exactly covers its background.
        // Input is capped at 255 characters.
        _entryDestinationSignerEmailOrSMS = new Entry
        {
            BackgroundColor = Colors.Transparent,
            Placeholder = AppResources.DocumentDetail_DestinationSignerEmailOrSMSPlaceHolder,
            PlaceholderColor = Styles.Colors.TextColorPlaceholder,
            FontSize = DynamicSize.CalculateSize(14), FontAttributes = FontAttributes.None,
            HorizontalTextAlignment = TextAlignment.Start,
            Keyboard = Microsoft.Maui.Keyboard.Default,
            ReturnType = ReturnType.Done,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Start,
            HeightRequest = DynamicSize.CalculateSize(46),
            MaxLength = 255
        };

        // Attaches the effect that `SetIsBorderless` and `SetLeftPadding` below configure.
        // Removing the native border lets the `Border` control supply the visible frame.
        var borderEntryEffect = new BorderEntryEffect();
        _entryDestinationSignerEmailOrSMS.Effects.Add(borderEntryEffect);

        // This path is a string rather than `nameof`, so renaming the view model property compiles
        // fine but silently breaks the binding at runtime.
        _entryDestinationSignerEmailOrSMS.SetBinding(Entry.TextProperty, "DestinationSignerEmailOrSMS");
        _entryDestinationSignerEmailOrSMS.SetBinding(IsEnabledProperty, nameof(ViewModel.IsEnabledReAssign));
        _entryDestinationSignerEmailOrSMS.SetBinding(IsVisibleProperty, nameof(ViewModel.VisibleReAssign));

        BorderEntryEffect.SetIsBorderless(_entryDestinationSignerEmailOrSMS, true);
        BorderEntryEffect.SetLeftPadding(_entryDestinationSignerEmailOrSMS, DynamicSize.CalculateSize(10));
        
        // Only visibility is bound here, not `IsEnabled`. The disabled look comes from the entry's
        // own gray background, which `EntryDestinationSignerEmailOrSMSPropertyChanged` sets on top
        // of this white box.
        _boxBorderEntryDestinationEmailOrSMS = new Border
        {
            BackgroundColor = Styles.Colors.GridBackgroundWhite,
            HeightRequest = DynamicSize.CalculateSize(46),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Start,
            StrokeShape = new RoundRectangle { CornerRadius = 5, StrokeThickness = 0 }
        };

        _boxBorderEntryDestinationEmailOrSMS.SetBinding(IsVisibleProperty, nameof(ViewModel.VisibleReAssign));
        
        Grid.SetRow(_boxBorderEntryDestinationEmailOrSMS, 25);
        Grid.SetColumn(_boxBorderEntryDestinationEmailOrSMS, 1);
        Grid.SetColumnSpan(_boxBorderEntryDestinationEmailOrSMS, 5);
        // The border is added before the entry so that it draws underneath it.
        gridContent.Children.Add(_boxBorderEntryDestinationEmailOrSMS);
        Grid.SetRow(_entryDestinationSignerEmailOrSMS, 25);
        Grid.SetColumn(_entryDestinationSignerEmailOrSMS, 1);
        Grid.SetColumnSpan(_entryDestinationSignerEmailOrSMS, 5);
        gridContent.Children.Add(_entryDestinationSignerEmailOrSMS);
    }
    
    /// <summary>
    /// Recolors the entry whenever its `IsEnabled` changes. When enabled it is transparent, so the
    /// white border shows through; when disabled it is gray. The value comes from the view model's
    /// `IsEnabledReAssign`, not from the entry itself. The handler does nothing if the
    /// `BindingContext` is not a `DocumentDetailPageViewModel`, and `UnsubscribeEvents` detaches
    /// it.
    /// </summary>
    private void EntryDestinationSignerEmailOrSMSPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (BindingContext is not DocumentDetailPageViewModel viewModel)
        {
            return;
        }
        
        if (e.PropertyName == "IsEnabled")
        {
            var isEnabled = viewModel.IsEnabledReAssign;

            if (sender is Entry entry)
            {
                entry.BackgroundColor = isEnabled ? Colors.Transparent : Styles.Colors.ButtonBackgroundGray;
            }
        }
    }
    
    #endregion
    
    #region LbEnvelopeNameInvalidEmailFormat
    /// <summary>
    /// Adds the red one-line "invalid email format" hint in row 26, directly under the email entry.
    /// It is input-transparent, so taps pass through to whatever lies beneath it.
    /// </summary>
    private void AddLabelInvalidEmailFormat()
    {
        _lbInvalidEmailFormat = new Label
        {
            Text = AppResources.InvalidEmailFormat,
            FontSize = DynamicSize.CalculateSize(12),
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            HorizontalTextAlignment = TextAlignment.Start,
            VerticalTextAlignment = TextAlignment.Start,
            TextColor = Styles.Colors.TextColorRed,
            CharacterSpacing = -0.36,
            MaxLines = 1,
            LineBreakMode = LineBreakMode.NoWrap,
            InputTransparent = true
        };

        // On non-Android platforms, visibility follows `VisibleInvalidEmailFormat` from the start.
        // On Android the label starts visible and the binding is deferred until the label has been
        // laid out.
        if (!CommonUtilities.IsAndroidPlatform)
        {
            _lbInvalidEmailFormat.SetBinding(IsVisibleProperty, nameof(ViewModel.VisibleInvalidEmailFormat));
        }
        else
        {
            _lbInvalidEmailFormat.IsVisible = true;
            
            _lbInvalidEmailFormat.PropertyChanged += OnlbInvalidEmailFormatPropertyChanged;
        }

        Grid.SetRow(_lbInvalidEmailFormat, 26);
        Grid.SetColumn(_lbInvalidEmailFormat, 1);
        Grid.SetColumnSpan(_lbInvalidEmailFormat, 5);
        gridContent.Children.Add(_lbInvalidEmailFormat);
    }

    /// <summary>
    /// Waits for a size change that leaves both width and height above zero. It then detaches
    /// itself before binding visibility, so the binding is applied at most once. Until that
    /// happens, the label stays visible whatever the view model flag says.
    /// </summary>
    private void OnlbInvalidEmailFormatPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == HeightProperty.PropertyName || e.PropertyName == WidthProperty.PropertyName)
        {
            if (_lbInvalidEmailFormat.Width > 0 && _lbInvalidEmailFormat.Height > 0)
            {
                _lbInvalidEmailFormat.PropertyChanged -= OnlbInvalidEmailFormatPropertyChanged;
                _lbInvalidEmailFormat.SetBinding(IsVisibleProperty, nameof(ViewModel.VisibleInvalidEmailFormat));
            }
        }
    }
    #endregion
    
    #region CertifiedUsersPicker
    /// <summary>
    /// Builds the certified-user picker in row 21 plus two overlay labels in the same cell. The
    /// picker's text is transparent, so the visible text always comes from one of the labels.
    /// </summary>
    private void AddCertifiedUsersPicker()
    {
        _certifiedUserPicker = new BorderPicker
        {
            Style = Resources["basePickerStyle"] as Style,
            TextColor = Colors.Transparent
        };

        _certifiedUserPicker.SetBinding(IsVisibleProperty, nameof(ViewModel.VisibleReAssign));
        // Items in the drop-down list show each user's `Name`. The two-way `SelectedItem` binding
        // writes the user's choice back to `SelectedCertifiedUser`.
        _certifiedUserPicker.ItemDisplayBinding = new Binding("Name");
        _certifiedUserPicker.SetBinding(Picker.ItemsSourceProperty, nameof(ViewModel.CertifiedUsers), BindingMode.OneWay);
        _certifiedUserPicker.SetBinding(Picker.SelectedItemProperty, nameof(ViewModel.SelectedCertifiedUser), BindingMode.TwoWay);
        _certifiedUserPicker.SetBinding(IsEnabledProperty, nameof(ViewModel.EnabledCertifiedUsersPicker), BindingMode.OneWay);
        
        var localizedPickerEffect = new LocalizedPickerEffect();
        _certifiedUserPicker.Effects.Add(localizedPickerEffect);
        Grid.SetRow(_certifiedUserPicker, 21);
        Grid.SetColumn(_certifiedUserPicker, 1);
        Grid.SetColumnSpan(_certifiedUserPicker, 5);
        gridContent.Children.Add(_certifiedUserPicker);
        
        // Shows the selected user's name over the picker, truncated at the tail. Its margin copies
        // the picker's left and right padding so the text lines up where the picker would draw it.
        var lbCertifiedUser = new Label
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Start,
            VerticalTextAlignment = TextAlignment.Center,
            FontSize = DynamicSize.CalculateSize(14),
            MaxLines = 1,
            BackgroundColor = Colors.Transparent,
            TextColor = Styles.Colors.TextColorDark,
            LineBreakMode = LineBreakMode.TailTruncation,
            InputTransparent = true,
            Margin = new Thickness(_certifiedUserPicker.LeftPadding, 0, _certifiedUserPicker.RightPadding, 0)
        };
        
        lbCertifiedUser.SetBinding(IsVisibleProperty, nameof(ViewModel.VisibleReAssign));
        // Uses a nested path, so the label is blank while `SelectedCertifiedUser` is null.
        lbCertifiedUser.SetBinding(Label.TextProperty, "SelectedCertifiedUser.Name");
        
        Grid.SetRow(lbCertifiedUser, 21);
        Grid.SetColumn(lbCertifiedUser, 1);
        Grid.SetColumnSpan(lbCertifiedUser, 5);
        gridContent.Children.Add(lbCertifiedUser);
        
        // Shows the "no signers available" text in the same cell. Its visibility depends only on
        // `VisibleNoInHouseSigners`, not on `VisibleReAssign`.
        var lbNoCertifiedUsers = new Label 
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Start,
            VerticalTextAlignment = TextAlignment.Center,
            FontSize = DynamicSize.CalculateSize(14),
            MaxLines = 1,
            BackgroundColor = Colors.Transparent,
            TextColor = Styles.Colors.TextColorDark,
            LineBreakMode = LineBreakMode.TailTruncation,
            InputTransparent = true,
            Margin = new Thickness(_certifiedUserPicker.LeftPadding, 0, _certifiedUserPicker.RightPadding, 0),
            Text =  AppResources.NoSignersAvailable
        };
        
        lbNoCertifiedUsers.SetBinding(IsVisibleProperty, nameof(ViewModel.VisibleNoInHouseSigners));
        
        Grid.SetRow(lbNoCertifiedUsers, 21);
        Grid.SetColumn(lbNoCertifiedUsers, 1);
        Grid.SetColumnSpan(lbNoCertifiedUsers, 5);
        gridContent.Children.Add(lbNoCertifiedUsers);
    }

    /// <summary>
    /// Draws the drop-down arrow over the picker. It spans columns 3 to 5 and is end-aligned, so it
    /// sits at the same right edge as the picker. The right margin of 15 scaled units keeps it
    /// inside that edge.
    /// </summary>
    private void AddImageArrowForCertifiedUsersPicker()
    {

        _imgDownArrowPickerCertifiedUser = new Image
        {
            Source = "dropdown",
            WidthRequest = DynamicSize.CalculateSize(19),
            HeightRequest = DynamicSize.CalculateSize(11),
            Margin = new Thickness(0, DynamicSize.CalculateSize(8), DynamicSize.CalculateSize(15),0),
            HorizontalOptions  = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Center
        };
        
        _imgDownArrowPickerCertifiedUser.SetBinding(IsVisibleProperty, nameof(ViewModel.VisibleReAssign));
        
        Grid.SetRow(_imgDownArrowPickerCertifiedUser, 21);
        Grid.SetColumn(_imgDownArrowPickerCertifiedUser, 3);
        Grid.SetColumnSpan(_imgDownArrowPickerCertifiedUser, 3);
        gridContent.Children.Add(_imgDownArrowPickerCertifiedUser);
    }

    #endregion
    
    #region ChangeSignerComment

    /// <summary>
    /// Builds the comment label and a bordered editor for the new signer's comment. Where they go
    /// in the grid depends on the document's grouping type.
    /// </summary>
    private void AddLayoutChangeSignerCommentForEnvelope()
    {
        _lbChangeSignerCommentEnvelope = new Label()
        {
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Fill,
            HorizontalTextAlignment = TextAlignment.Start,
            FontSize = DynamicSize.CalculateSize(12),
            HeightRequest = DynamicSize.CalculateSize(32),
            InputTransparent = true,
            TextColor = Styles.Colors.TextColorDark,
            Text =  AppResources.Comment
        };
        
        _lbChangeSignerCommentEnvelope.SetBinding(IsVisibleProperty, nameof(ViewModel.VisibleReAssign));

        _borderChangeSignerCommentEnvelope = new Border()
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Start,
            Padding = new Thickness(12, 12),
            HeightRequest = DynamicSize.CalculateSize(120),
            BackgroundColor = Styles.Colors.GridBackgroundWhite,
            StrokeThickness = 0,
            StrokeShape = new RoundRectangle
            {
                CornerRadius = new CornerRadius(5, 5, 5, 5)
            }
        };
        
        _borderChangeSignerCommentEnvelope.SetBinding(IsVisibleProperty, nameof(ViewModel.VisibleReAssign));

        // Comments are capped at 8187 characters. The editor fills the border's content area
        // inside 12-unit padding.
        _editorChangeSignerCommentEnvelope = new CustomEditor
        {
            MaxLength = 8187,
            FontSize = DynamicSize.CalculateSize(14)
        };

        _editorChangeSignerCommentEnvelope.SetBinding(Editor.TextProperty, nameof(ViewModel.ChangeSignerCommentForEnvelope));
        var borderEntryEffect = new BorderEntryEffect();
        _editorChangeSignerCommentEnvelope.Effects.Add(borderEntryEffect);
        BorderEntryEffect.SetIsBorderless(_editorChangeSignerCommentEnvelope, true);
        _borderChangeSignerCommentEnvelope.Content = _editorChangeSignerCommentEnvelope;

        // If `ViewModel` or `DocumentInfo` is null, or the grouping type is neither listed value,
        // no case runs. The label and border are still created and bound but never added to the
        // grid.
        switch (ViewModel?.DocumentInfo?.GroupingType)
        {
            // Envelope: the label spans rows 23 to 24 with its text top-aligned, and the comment
            // box spans rows 25 to 28.
            case DocumentGroupingType.Envelope:
                _lbChangeSignerCommentEnvelope.VerticalTextAlignment = TextAlignment.Start;
                _lbChangeSignerCommentEnvelope.Margin = new Thickness(0);
                
                Grid.SetRow(_lbChangeSignerCommentEnvelope, 23);
                Grid.SetRowSpan(_lbChangeSignerCommentEnvelope, 2);
                Grid.SetColumn(_lbChangeSignerCommentEnvelope, 1);
                Grid.SetColumnSpan(_lbChangeSignerCommentEnvelope, 5);
                gridContent.Children.Add(_lbChangeSignerCommentEnvelope);

                Grid.SetRow(_borderChangeSignerCommentEnvelope, 25);
                Grid.SetRowSpan(_borderChangeSignerCommentEnvelope, 4);
                Grid.SetColumn(_borderChangeSignerCommentEnvelope, 1);
                Grid.SetColumnSpan(_borderChangeSignerCommentEnvelope, 5);
                gridContent.Children.Add(_borderChangeSignerCommentEnvelope);
                break;
            // Document: the label takes row 27, bottom aligned with a 9 margin so it sits just above
            // the box in row 28.
            case DocumentGroupingType.Document:
                _lbChangeSignerCommentEnvelope.VerticalTextAlignment = TextAlignment.End;
                _lbChangeSignerCommentEnvelope.Margin = new Thickness(0, 0, 0, 9);

                Grid.SetRow(_lbChangeSignerCommentEnvelope, 27);
                Grid.SetColumn(_lbChangeSignerCommentEnvelope, 1);
                Grid.SetColumnSpan(_lbChangeSignerCommentEnvelope, 5);
                gridContent.Children.Add(_lbChangeSignerCommentEnvelope);
                Grid.SetRow(_borderChangeSignerCommentEnvelope, 28);
                Grid.SetColumn(_borderChangeSignerCommentEnvelope, 1);
                Grid.SetColumnSpan(_borderChangeSignerCommentEnvelope, 5);
                gridContent.Children.Add(_borderChangeSignerCommentEnvelope);
                break;
        }
    }
    #endregion
    #endregion
    
    /// <summary>
    /// If the binding context is the detail view model, the back press is always consumed by
    /// returning true, even when `GoBackCommand` is null and nothing runs. Otherwise the default
    /// back behavior applies.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        if (BindingContext is DocumentDetailPageViewModel viewModel)
        {
            viewModel.GoBackCommand?.Execute();
            return true;
        }

        return base.OnBackButtonPressed();
    }
    
    /// <summary>
    /// Each control is null-checked because any of them may not have been created. Removing a
    /// handler that was never added is a no-op, so calling this more than once is harmless.
    /// </summary>
    private void UnsubscribeEvents()
    {
        // Stops keyboard-showing notifications from reaching `EntriesKeyboardShowing` once the
        // page is torn down.
        if (null != _keyboardNotifications)
        {
            _keyboardNotifications.KeyboardShowing -= EntriesKeyboardShowing;
        }
        
        if (null != _entryAccessCode)
        {
            _entryAccessCode.PropertyChanged -= EntryAccessCodePropertyChanged;
        }
        
        // Each of the two entries is unhooked on its own, and only when it is set.
        if (null != _entryDestinationSignerName)
        {
            _entryDestinationSignerName.PropertyChanged -= EntryDestinationSignerNamePropertyChanged;
            _entryDestinationSignerName.Focused -= EntryDestinationSignerNameFocused;
            _entryDestinationSignerName.Unfocused -= EntryDestinationSignerNameUnfocused;
        }

        if (null != _entryDestinationSignerEmailOrSMS)
        {
            _entryDestinationSignerEmailOrSMS.PropertyChanged -= EntryDestinationSignerEmailOrSMSPropertyChanged;
            _entryDestinationSignerEmailOrSMS.Focused -= EntryDestinationSignerEmailOrSMSFocused;
            _entryDestinationSignerEmailOrSMS.Unfocused -= EntryDestinationSignerEmailOrSMSUnfocused;
        }

        // The comment editor only had focus handlers attached, so those are the only ones removed
        // here.
        if (null != _editorChangeSignerCommentEnvelope)
        {
            _editorChangeSignerCommentEnvelope.Focused -= EditorChangeSignerCommentEnvelopeFocused;
            _editorChangeSignerCommentEnvelope.Unfocused -= EditorChangeSignerCommentEnvelopeUnfocused;
        }
    }
    
    /// <summary>
    /// Calls the base teardown first, then sets `_beginDestroying` before detaching handlers, so
    /// code that checks the flag sees the page as destroying from this point on.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();

        _beginDestroying = true;
        
        UnsubscribeEvents();
    }
}
