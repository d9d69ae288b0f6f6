/*
 * Builds an authentication screen entirely in code. A main grid holds safe-area rows, a
 * back-button row and a content grid. The content grid holds a logo, title, description, an email
 * entry, two password entries with show/hide toggles and a bottom button. Sizes come from
 * DynamicSize markup extensions, resolved through a hand-built service provider. Text, visibility,
 * enablement and commands bind to the view model in BindingContext. When its
 * VisibleConfirmPassword changes, the two password rows, which start at zero height, are resized.
 */
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Views.Markup.Behavior;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.ViewModel.Authentication;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using StyleColors = AgreeApp.Views.Styles.Colors;
using StyleFonts = AgreeApp.Views.Styles.Fonts;
namespace AgreeApp.Views.Page.Authentication;

public partial class MailSendConfirmationPage : PageBase
{
	private Grid gridMain, gridContent;
	private RowDefinition rowSafeAreaTop, rowButtonBack, rowContent, rowSafeAreaBottom, rowBlankTop, rowDistanceLogoAndTitle,
		rowDistanceTitleAndDescription, rowDistanceDescriptionAndEntry, rowFirstEntryName, rowSecondEntryName,
		rowConfirmPasswordEntry, rowDistanceEntryAndBottomButton, rowBlankBottom;
	/// <summary>
	/// Transparent tap target laid over the back button; the button's DataTrigger watches its
	/// Opacity and raises the button from 0.7 to 1 when it equals 1.
	/// </summary>
	private HightlightBoxView boxBack;
	private Image imgLogo;
	private Label lbTextTitle, lbTextDescription, lbRegisterdEmail, lbConfirmPassword;
	private Border borderRegisteredEmail, borderEntryNewPassword, borderEntryConfirmPassword;
	private Entry entryRegisteredEmail, entryNewPassword, entryConfirmPassword;
	private ButtonDisabledStates buttonBottom;

	public MailSendConfirmationPage()
	{
		InitializeComponent();
	}

	/// <summary>
	/// The confirmation rows keep no height until the view model shows the new-password entries.
	/// </summary>
	protected override void OnBindingContextChanged()
	{
		base.OnBindingContextChanged();
		if (BindingContext is MailSendConfirmationPageViewModel viewModel)
		{
			viewModel.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName != nameof(viewModel.VisibleConfirmPassword))
					return;

				// Shown rows take 45 and 46 scaled units; hidden rows drop to 0 so the bottom
				// button moves up without a gap.
				rowSecondEntryName.Height = viewModel.VisibleConfirmPassword ? DynamicSize.CalculateSize(45) : 0;
				rowConfirmPasswordEntry.Height = viewModel.VisibleConfirmPassword ? DynamicSize.CalculateSize(46) : 0;
			};
		}
	}

	private void InitializeComponent()
	{
		BackgroundColor = StyleColors.BackgroundLoginPage;
		Behaviors.Add(new DismissKeyboardBehavior());

		var labelAccountTitle = new Style(typeof(Label));
		var fontSizeSetter = new Setter { Property = Label.FontSizeProperty };
		fontSizeSetter.Value = ProvideValue(new DynamicSize { Value = "14" }, fontSizeSetter, typeof(Setter).GetProperty(nameof(Setter.Value)));
		labelAccountTitle.Setters.Add(fontSizeSetter);
		labelAccountTitle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = StyleColors.TextColorBlack });
		Resources.Add("LabelAccountTitle", labelAccountTitle);

		gridMain = new Grid
		{
			IgnoreSafeArea = true,
			RowSpacing = 0,
			ColumnSpacing = 0,
			Padding = new Thickness(0)
		};
		rowSafeAreaTop = new RowDefinition { Height = GridLength.Auto };
		gridMain.RowDefinitions.Add(rowSafeAreaTop);
		rowButtonBack = CreateDynamicRow("53");
		gridMain.RowDefinitions.Add(rowButtonBack);
		rowContent = new RowDefinition { Height = GridLength.Star };
		gridMain.RowDefinitions.Add(rowContent);
		rowSafeAreaBottom = new RowDefinition { Height = GridLength.Auto };
		gridMain.RowDefinitions.Add(rowSafeAreaBottom);

		boxBack = new HightlightBoxView();

		var buttonBack = new ImageButton
		{
			HorizontalOptions = LayoutOptions.Start,
			VerticalOptions = LayoutOptions.Center,
			Aspect = Aspect.AspectFit,
			BackgroundColor = Colors.White,
			Source = ImageSource.FromFile("go_back"),
			Opacity = 0.7
		};
		Grid.SetRow(buttonBack, 1);
		SetDynamicSize(buttonBack, View.MarginProperty, "20,0,0,0");
		SetDynamicSize(buttonBack, VisualElement.WidthRequestProperty, "11");
		var backButtonHeight = new OnPlatformExtension();
		backButtonHeight.Android = ProvideValue(new DynamicSize { Value = "42" }, backButtonHeight, typeof(OnPlatformExtension).GetProperty(nameof(OnPlatformExtension.Android)));
		backButtonHeight.iOS = ProvideValue(new DynamicSize { Value = "39" }, backButtonHeight, typeof(OnPlatformExtension).GetProperty(nameof(OnPlatformExtension.iOS)));
		buttonBack.SetValue(VisualElement.HeightRequestProperty, ProvideValue(backButtonHeight, buttonBack, VisualElement.HeightRequestProperty));
		buttonBack.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleButtonBack"));
		var backHighlightTrigger = new DataTrigger(typeof(ImageButton))
		{
			Binding = new Binding("Opacity", source: boxBack),
			Value = "1"
		};
		backHighlightTrigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 1d });
		buttonBack.Triggers.Add(backHighlightTrigger);
		gridMain.Children.Add(buttonBack);

		Grid.SetRow(boxBack, 1);
		boxBack.WidthRequest = 50;
		boxBack.HorizontalOptions = LayoutOptions.Start;
		boxBack.VerticalOptions = LayoutOptions.FillAndExpand;
		boxBack.Color = Colors.Transparent;
		boxBack.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleButtonBack"));
		boxBack.SetValue(TouchEffect.IsHighlightOpacityProperty, true);
		boxBack.SetBinding(TouchEffect.CommandProperty, new Binding("GoBackCommand"));
		gridMain.Children.Add(boxBack);

		gridContent = new Grid
		{
			IgnoreSafeArea = true,
			RowSpacing = 0,
			ColumnSpacing = 0,
			Padding = new Thickness(0)
		};
		Grid.SetRow(gridContent, 2);

		var columnLeft = new ColumnDefinition();
		SetDynamicSize(columnLeft, ColumnDefinition.WidthProperty, "17");
		gridContent.ColumnDefinitions.Add(columnLeft);
		gridContent.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
		var columnRight = new ColumnDefinition();
		SetDynamicSize(columnRight, ColumnDefinition.WidthProperty, "16");
		gridContent.ColumnDefinitions.Add(columnRight);

		rowBlankTop = new RowDefinition { Height = new GridLength(0.13, GridUnitType.Star) };
		gridContent.RowDefinitions.Add(rowBlankTop);
		gridContent.RowDefinitions.Add(CreateDynamicRow("50"));
		rowDistanceLogoAndTitle = CreateDynamicRow("35");
		gridContent.RowDefinitions.Add(rowDistanceLogoAndTitle);
		gridContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		rowDistanceTitleAndDescription = CreateDynamicRow("9");
		gridContent.RowDefinitions.Add(rowDistanceTitleAndDescription);
		gridContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		gridContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		rowDistanceDescriptionAndEntry = CreateDynamicRow("54");
		gridContent.RowDefinitions.Add(rowDistanceDescriptionAndEntry);
		rowFirstEntryName = CreateDynamicRow("25");
		gridContent.RowDefinitions.Add(rowFirstEntryName);
		gridContent.RowDefinitions.Add(CreateDynamicRow("46"));
		rowSecondEntryName = new RowDefinition { Height = new GridLength(0) };
		gridContent.RowDefinitions.Add(rowSecondEntryName);
		rowConfirmPasswordEntry = new RowDefinition { Height = new GridLength(0) };
		gridContent.RowDefinitions.Add(rowConfirmPasswordEntry);
		rowDistanceEntryAndBottomButton = CreateDynamicRow("20");
		gridContent.RowDefinitions.Add(rowDistanceEntryAndBottomButton);
		gridContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
		rowBlankBottom = new RowDefinition { Height = new GridLength(0.223, GridUnitType.Star) };
		gridContent.RowDefinitions.Add(rowBlankBottom);

		imgLogo = new Image
		{
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.End,
			Aspect = Aspect.AspectFit
		};
		Grid.SetRow(imgLogo, 1);
		Grid.SetColumn(imgLogo, 0);
		Grid.SetColumnSpan(imgLogo, 3);
		SetDynamicSize(imgLogo, View.MarginProperty, "0,2,2,0");
		imgLogo.Source = AppResources.LogoLogin;
		gridContent.Children.Add(imgLogo);

		lbTextTitle = new Label
		{
			LineHeight = 1.18,
			FontFamily = StyleFonts.JapanBold
		};
		Grid.SetRow(lbTextTitle, 3);
		Grid.SetColumn(lbTextTitle, 0);
		Grid.SetColumnSpan(lbTextTitle, 3);
		SetDynamicSize(lbTextTitle, Label.FontSizeProperty, "20");
		lbTextTitle.VerticalOptions = LayoutOptions.Fill;
		lbTextTitle.HorizontalOptions = LayoutOptions.CenterAndExpand;
		lbTextTitle.HorizontalTextAlignment = TextAlignment.Center;
		lbTextTitle.VerticalTextAlignment = TextAlignment.Start;
		lbTextTitle.TextColor = StyleColors.TextColorDark;
		SetDynamicSize(lbTextTitle, View.MarginProperty, "3,0,0,0");
		lbTextTitle.SetBinding(Label.TextProperty, new Binding("TextTitle"));
		gridContent.Children.Add(lbTextTitle);

		lbTextDescription = new Label { LineHeight = 1.17 };
		Grid.SetRow(lbTextDescription, 5);
		Grid.SetColumn(lbTextDescription, 1);
		SetDynamicSize(lbTextDescription, Label.FontSizeProperty, "14");
		lbTextDescription.VerticalOptions = LayoutOptions.Fill;
		lbTextDescription.HorizontalOptions = LayoutOptions.CenterAndExpand;
		lbTextDescription.HorizontalTextAlignment = TextAlignment.Center;
		lbTextDescription.VerticalTextAlignment = TextAlignment.Start;
		lbTextDescription.TextColor = StyleColors.TextColorDark;
		SetDynamicSize(lbTextDescription, View.MarginProperty, "4,0,0,0");
		lbTextDescription.SetBinding(Label.TextProperty, new Binding("TextDescription"));
		gridContent.Children.Add(lbTextDescription);

		var labelInstruction = new Label
		{
			Text = AppResources.InformationChangePassword,
			TextColor = StyleColors.TextColorBlack
		};
		Grid.SetRow(labelInstruction, 6);
		Grid.SetColumn(labelInstruction, 1);
		SetDynamicSize(labelInstruction, Label.FontSizeProperty, "14");
		labelInstruction.LineHeight = 1.16;
		labelInstruction.VerticalOptions = LayoutOptions.StartAndExpand;
		labelInstruction.HorizontalOptions = LayoutOptions.StartAndExpand;
		labelInstruction.HorizontalTextAlignment = TextAlignment.Start;
		labelInstruction.VerticalTextAlignment = TextAlignment.Start;
		labelInstruction.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleInstructionSetNewPassword"));
		labelInstruction.FontFamily = StyleFonts.JapanRegular;
		gridContent.Children.Add(labelInstruction);

		lbRegisterdEmail = new Label();
		Grid.SetRow(lbRegisterdEmail, 8);
		Grid.SetColumn(lbRegisterdEmail, 1);
		SetDynamicSize(lbRegisterdEmail, Label.FontSizeProperty, "12");
		lbRegisterdEmail.VerticalOptions = LayoutOptions.Fill;
		lbRegisterdEmail.HorizontalOptions = LayoutOptions.Fill;
		lbRegisterdEmail.HorizontalTextAlignment = TextAlignment.Start;
		lbRegisterdEmail.VerticalTextAlignment = TextAlignment.Start;
		SetDynamicSize(lbRegisterdEmail, View.MarginProperty, "3, 0, 0, 0");
		lbRegisterdEmail.TextColor = StyleColors.TextColorDark;
		lbRegisterdEmail.SetBinding(Label.TextProperty, new Binding("RegisteredEmail"));
		gridContent.Children.Add(lbRegisterdEmail);

		borderRegisteredEmail = new Border
		{
			StrokeThickness = 1,
			Stroke = StyleColors.BackgroundButtonDisable
		};
		Grid.SetRow(borderRegisteredEmail, 9);
		Grid.SetColumn(borderRegisteredEmail, 1);
		SetDynamicSize(borderRegisteredEmail, VisualElement.HeightRequestProperty, "46");
		borderRegisteredEmail.Background = Brush.Transparent;
		borderRegisteredEmail.Padding = new Thickness(0);
		borderRegisteredEmail.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleRegisteredEmail"));
		borderRegisteredEmail.BackgroundColor = Colors.Transparent;
		borderRegisteredEmail.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = new CornerRadius(5) };

		entryRegisteredEmail = new Entry();
		SetDynamicSize(entryRegisteredEmail, VisualElement.HeightRequestProperty, "46");
		SetDynamicSize(entryRegisteredEmail, Entry.FontSizeProperty, "14");
		entryRegisteredEmail.VerticalOptions = LayoutOptions.Fill;
		entryRegisteredEmail.HorizontalOptions = LayoutOptions.Fill;
		entryRegisteredEmail.HorizontalTextAlignment = TextAlignment.Start;
		entryRegisteredEmail.VerticalTextAlignment = TextAlignment.Center;
		entryRegisteredEmail.BackgroundColor = Colors.Transparent;
		entryRegisteredEmail.MaxLength = 100;
		entryRegisteredEmail.SetBinding(VisualElement.IsEnabledProperty, new Binding("EnabledRegisteredEmailEntry"));
		entryRegisteredEmail.ReturnType = ReturnType.Done;
		entryRegisteredEmail.SetBinding(Entry.ReturnCommandProperty, new Binding("BottomButtonCommand"));
		entryRegisteredEmail.SetValue(BorderEntryEffect.IsBorderlessProperty, true);
		SetDynamicSize(entryRegisteredEmail, BorderEntryEffect.LeftPaddingProperty, "16");
		entryRegisteredEmail.SetValue(InputViewDismissKeyboardAutoManagerScrollEffect.PlatformSupportProperty, PlatformSupport.All);
		entryRegisteredEmail.TextColor = StyleColors.TextColorDark;
		entryRegisteredEmail.SetBinding(Entry.TextProperty, new Binding("MailToVerify"));

		var disabledTrigger = new Trigger(typeof(Entry))
		{
			Property = VisualElement.IsEnabledProperty,
			Value = false
		};
		disabledTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = StyleColors.BackgroundButtonDisable });
		disabledTrigger.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
		entryRegisteredEmail.Triggers.Add(disabledTrigger);

		var enabledTrigger = new Trigger(typeof(Entry))
		{
			Property = VisualElement.IsEnabledProperty,
			Value = true
		};
		enabledTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.Transparent });
		enabledTrigger.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = false });
		entryRegisteredEmail.Triggers.Add(enabledTrigger);

		entryRegisteredEmail.Effects.Add(new BorderEntryEffect());
		entryRegisteredEmail.Effects.Add(new InputViewDismissKeyboardAutoManagerScrollEffect());
		borderRegisteredEmail.Content = entryRegisteredEmail;
		gridContent.Children.Add(borderRegisteredEmail);

		borderEntryNewPassword = new Border();
		SetDynamicSize(borderEntryNewPassword, VisualElement.HeightRequestProperty, "46");
		Grid.SetRow(borderEntryNewPassword, 9);
		Grid.SetColumn(borderEntryNewPassword, 1);
		borderEntryNewPassword.StrokeThickness = 1;
		borderEntryNewPassword.Stroke = StyleColors.BackgroundButtonDisable;
		SetDynamicSize(borderEntryNewPassword, Border.PaddingProperty, "0, 0, 40, 0");
		borderEntryNewPassword.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleConfirmPassword"));
		borderEntryNewPassword.BackgroundColor = Colors.Transparent;
		borderEntryNewPassword.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = new CornerRadius(5) };

		entryNewPassword = new Entry();
		SetDynamicSize(entryNewPassword, VisualElement.HeightRequestProperty, "46");
		SetDynamicSize(entryNewPassword, Entry.FontSizeProperty, "14");
		entryNewPassword.VerticalOptions = LayoutOptions.Fill;
		entryNewPassword.HorizontalOptions = LayoutOptions.Fill;
		entryNewPassword.HorizontalTextAlignment = TextAlignment.Start;
		entryNewPassword.VerticalTextAlignment = TextAlignment.Center;
		entryNewPassword.BackgroundColor = Colors.Transparent;
		entryNewPassword.MaxLength = 45;
		entryNewPassword.SetBinding(Entry.IsPasswordProperty, new Binding("IsPasswordNewPasswordEntry"));
		entryNewPassword.SetBinding(VisualElement.IsEnabledProperty, new Binding("EnabledConfirmPasswordEntries"));
		entryNewPassword.ReturnType = ReturnType.Next;
		entryNewPassword.SetValue(BorderEntryEffect.IsBorderlessProperty, true);
		SetDynamicSize(entryNewPassword, BorderEntryEffect.LeftPaddingProperty, "16");
		entryNewPassword.SetValue(InputViewDismissKeyboardAutoManagerScrollEffect.PlatformSupportProperty, PlatformSupport.All);
		entryNewPassword.TextColor = StyleColors.TextColorDark;
		entryNewPassword.SetBinding(Entry.TextProperty, new Binding("NewPassword"));
		entryNewPassword.Effects.Add(new BorderEntryEffect());
		entryNewPassword.Effects.Add(new InputViewDismissKeyboardAutoManagerScrollEffect());
		borderEntryNewPassword.Content = entryNewPassword;
		gridContent.Children.Add(borderEntryNewPassword);

		gridContent.Children.Add(CreateShowPasswordToggle(9, "ShowPassCommand", "SourceIconShowPass"));

		lbConfirmPassword = new Label();
		Grid.SetRow(lbConfirmPassword, 10);
		Grid.SetColumn(lbConfirmPassword, 1);
		SetDynamicSize(lbConfirmPassword, Label.FontSizeProperty, "14");
		lbConfirmPassword.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleConfirmPassword"));
		lbConfirmPassword.VerticalOptions = LayoutOptions.Fill;
		lbConfirmPassword.HorizontalOptions = LayoutOptions.Fill;
		lbConfirmPassword.HorizontalTextAlignment = TextAlignment.Start;
		lbConfirmPassword.VerticalTextAlignment = TextAlignment.End;
		SetDynamicSize(lbConfirmPassword, View.MarginProperty, "3, 0, 0, 8");
		lbConfirmPassword.TextColor = StyleColors.TextColorDark;
		lbConfirmPassword.Text = AppResources.NewPasswordConfirm;
		gridContent.Children.Add(lbConfirmPassword);

		borderEntryConfirmPassword = new Border();
		SetDynamicSize(borderEntryConfirmPassword, VisualElement.HeightRequestProperty, "46");
		Grid.SetRow(borderEntryConfirmPassword, 11);
		Grid.SetColumn(borderEntryConfirmPassword, 1);
		borderEntryConfirmPassword.StrokeThickness = 1;
		borderEntryConfirmPassword.Stroke = StyleColors.BackgroundButtonDisable;
		SetDynamicSize(borderEntryConfirmPassword, Border.PaddingProperty, "0, 0, 40, 0");
		borderEntryConfirmPassword.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleConfirmPassword"));
		borderEntryConfirmPassword.BackgroundColor = Colors.Transparent;
		borderEntryConfirmPassword.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = new CornerRadius(5) };

		entryConfirmPassword = new Entry();
		SetDynamicSize(entryConfirmPassword, VisualElement.HeightRequestProperty, "46");
		SetDynamicSize(entryConfirmPassword, Entry.FontSizeProperty, "14");
		entryConfirmPassword.VerticalOptions = LayoutOptions.Fill;
		entryConfirmPassword.HorizontalOptions = LayoutOptions.Fill;
		entryConfirmPassword.HorizontalTextAlignment = TextAlignment.Start;
		entryConfirmPassword.VerticalTextAlignment = TextAlignment.Center;
		entryConfirmPassword.BackgroundColor = Colors.Transparent;
		entryConfirmPassword.MaxLength = 45;
		entryConfirmPassword.SetBinding(Entry.IsPasswordProperty, new Binding("IsPasswordNewPasswordConfirmEntry"));
		entryConfirmPassword.SetBinding(VisualElement.IsEnabledProperty, new Binding("EnabledConfirmPasswordEntries"));
		entryConfirmPassword.ReturnType = ReturnType.Done;
		entryConfirmPassword.SetBinding(Entry.ReturnCommandProperty, new Binding("BottomButtonCommand"));
		entryConfirmPassword.SetValue(BorderEntryEffect.IsBorderlessProperty, true);
		SetDynamicSize(entryConfirmPassword, BorderEntryEffect.LeftPaddingProperty, "16");
		entryConfirmPassword.SetValue(InputViewDismissKeyboardAutoManagerScrollEffect.PlatformSupportProperty, PlatformSupport.All);
		entryConfirmPassword.TextColor = StyleColors.TextColorDark;
		entryConfirmPassword.SetBinding(Entry.TextProperty, new Binding("NewPasswordConfirm"));
		entryConfirmPassword.Effects.Add(new BorderEntryEffect());
		entryConfirmPassword.Effects.Add(new InputViewDismissKeyboardAutoManagerScrollEffect());
		borderEntryConfirmPassword.Content = entryConfirmPassword;
		gridContent.Children.Add(borderEntryConfirmPassword);

		gridContent.Children.Add(CreateShowPasswordToggle(11, "ShowConfirmPassCommand", "SourceIconShowConfirmPass"));

		buttonBottom = new ButtonDisabledStates();
		Grid.SetRow(buttonBottom, 13);
		Grid.SetColumn(buttonBottom, 1);
		SetDynamicSize(buttonBottom, View.MarginProperty, "3, 0, 4, 0");
		buttonBottom.VerticalOptions = LayoutOptions.Fill;
		buttonBottom.SetBinding(Button.TextProperty, new Binding("BottomButtonText"));
		buttonBottom.SetBinding(Button.CommandProperty, new Binding("BottomButtonCommand"));
		buttonBottom.SetBinding(VisualElement.IsEnabledProperty, new Binding("EnabledBottomButton"));
		gridContent.Children.Add(buttonBottom);

		gridMain.Children.Add(gridContent);
		Content = gridMain;
	}

	/// <summary>
	/// Adds a tappable icon at the end of column 1 over the entry in the given row; the entry
	/// border's 40-unit right padding keeps typed text clear of it.
	/// </summary>
	private static ContentView CreateShowPasswordToggle(int row, string commandPath, string iconPath)
	{
		var toggle = new ContentView();
		Grid.SetRow(toggle, row);
		Grid.SetColumn(toggle, 1);
		toggle.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleConfirmPassword"));
		toggle.VerticalOptions = LayoutOptions.Fill;
		toggle.HorizontalOptions = LayoutOptions.End;
		toggle.BackgroundColor = Colors.Transparent;
		SetDynamicSize(toggle, ContentView.PaddingProperty, "5,0,15,0");

		var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
		tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath));
		toggle.GestureRecognizers.Add(tap);

		var icon = new Image();
		icon.SetBinding(Image.SourceProperty, new Binding(iconPath));
		icon.Aspect = Aspect.AspectFill;
		SetDynamicSize(icon, VisualElement.HeightRequestProperty, "12");
		SetDynamicSize(icon, VisualElement.WidthRequestProperty, "20");
		toggle.Content = icon;
		return toggle;
	}

	/// <summary>
	/// Row height is resolved through DynamicSize, e.g. "53" for the back-button row.
	/// </summary>
	private static RowDefinition CreateDynamicRow(string height)
	{
		var row = new RowDefinition();
		SetDynamicSize(row, RowDefinition.HeightProperty, height);
		return row;
	}

	/// <summary>
	/// The value string may be one number or a thickness such as "20,0,0,0"; DynamicSize resolves
	/// it for the given property.
	/// </summary>
	private static void SetDynamicSize(BindableObject target, BindableProperty property, string value)
	{
		target.SetValue(property, ProvideValue(new DynamicSize { Value = value }, target, property));
	}

	private static object ProvideValue(IMarkupExtension extension, object targetObject, object targetProperty)
	{
		// Supplies IProvideValueTarget with the target object and property, as XAML parsing would,
		// before calling the extension.
		var serviceProvider = new XamlServiceProvider();
		serviceProvider.Add(typeof(IProvideValueTarget), new ValueTargetProvider(targetObject, targetProperty));
		return extension.ProvideValue(serviceProvider);
	}
}
