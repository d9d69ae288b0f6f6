using AgreeApp.Logics;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service;
using AgreeApp.Views;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.Service;
using AgreeApp.Views.Styles;
using Mopups.Hosting;
#if ANDROID
using AgreeAppMaui.Platforms.Android.Markup.Effect;
using CustomEditor = AgreeApp.Views.Markup.Control.ExtendedElements.CustomEditor;
using AgreeAppMaui.Platforms.Android.Markup.Renderer;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.FlyoutPageGroup;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.ListView;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews;
#endif
using Prism;
using Prism.Ioc;
#if ANDROID
using BorderEntry = AgreeApp.Views.Markup.Control.ExtendedElements.BorderEntry;
using BorderPicker = AgreeApp.Views.Markup.Control.ExtendedElements.BorderPicker;
using BottomTabbedPage = AgreeApp.Views.Markup.Control.ExtendedElements.BottomTabbedPage;
using CustomViewCell = AgreeApp.Views.Markup.Control.ExtendedElements.CustomViewCell;
using FlyoutPageTabletCustom = AgreeApp.Views.Markup.Control.ExtendedElements.FlyoutPageTabletCustom;
using HighlightButton = AgreeApp.Views.Markup.Control.ExtendedElements.HighlightButton;
using HighlightButtonRenderer = AgreeAppMaui.Platforms.Android.Markup.Renderer.HighlightButtonRenderer;
using LocalizedDatePicker = AgreeApp.Views.Markup.Control.ExtendedElements.LocalizedDatePicker;
using ListViewCustom = AgreeApp.Views.Markup.Control.GroupElements.ListViewCustom;
using PdfView = AgreeApp.Views.Markup.Control.ExtendedElements.PdfView;
using SecureWebView = AgreeApp.Views.Markup.Control.ExtendedElements.SecureWebView;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeAppMaui.Platforms.Android.Markup.Handlers;
#endif
using Microsoft.Maui.Controls.Hosting;
#if ANDROID
using Microsoft.Maui.Controls.Compatibility.Hosting;
#endif

namespace AgreeAppMaui;

/// <summary>
/// Android registration point for the custom effects and native control handlers used by the shared
/// views.
/// </summary>
public static class MauiProgram
{
	/// <summary>
	/// Shared start of the app: each platform head passes its own service registrations.
	/// </summary>
	public static MauiApp CreateMauiApp(Action<IContainerRegistry> registerPlatform)
	{
		var builder = MauiApp.CreateBuilder();
		builder
			.UseMauiApp<App>()
			.UsePrism(prism => PrismStartup.Configure(prism, registerPlatform))
			.ConfigureMopups()
#if ANDROID
			.UseMauiCompatibility()
			.ConfigureEffects(ConfigureEffects)
			.ConfigureMauiHandlers(ConfigureMauiHandlers)
#endif
			.ConfigureFonts(fonts =>
			{
				fonts.AddFont(Fonts.FontJapanRegularFileName, Fonts.JapanRegular);
				fonts.AddFont(Fonts.FontJapanBoldFileName, Fonts.JapanBold);
			});
		return builder.Build();
	}

#if ANDROID
	/// <summary>
	/// Each Add pairs a cross-platform effect with its Android implementation; an effect attached
	/// in shared code without a pair here has no effect on Android.
	/// </summary>
	private static void ConfigureEffects(IEffectsBuilder effectsBuilder)
	{
		effectsBuilder.Add<BorderEntryEffect, BorderEntryPlatformEffect>();

		effectsBuilder.Add<DisableOverScrollEffect, DisableOverScrollPlatformEffect>();

		effectsBuilder.Add<ExtendedSizeToFitEffect, ExtendedSizeToFitPlatformEffect>();

		effectsBuilder.Add<LocalizedPickerEffect, LocalizedPickerPlatformEffect>();

		effectsBuilder.Add<PickerTextAlignmentEffect, PickerTextAlignmentPlatformEffect>();

		effectsBuilder.Add<RoundEffect, RoundPlatformEffect>();

		effectsBuilder.Add<ScrollToTopListViewEffect, ScrollToTopListViewPlatformEffect>();

		effectsBuilder.Add<SizeToFitEffect, SizeToFitPlatformEffect>();

		effectsBuilder.Add<TouchEffect, TouchPlatformEffect>();
	}

	/// <summary>
	/// Compatibility renderers and handlers share one collection, so a view type should be mapped
	/// only once across both groups.
	/// </summary>
	private static void ConfigureMauiHandlers(IMauiHandlersCollection handlersCollection)
	{
		// These views still use renderers and need the compatibility hosting layer.
		handlersCollection.AddCompatibilityRenderer<BorderEntry, BorderEntryRenderer>();
		handlersCollection.AddCompatibilityRenderer<PdfView, PdfViewRenderer>();
		handlersCollection.AddCompatibilityRenderer<HighlightButton, HighlightButtonRenderer>();
		handlersCollection.AddCompatibilityRenderer<LocalizedDatePicker, LocalizedDatePickerRenderer>();
		handlersCollection.AddCompatibilityRenderer<FlyoutPageTabletCustom, FlyoutPageRendererDroid>();

		handlersCollection.AddHandler<BottomTabbedPage, BottomTabbedPageHandler>();
		handlersCollection.AddHandler<CustomViewCell, CustomViewCellRenderer>();
		// Replaces the handler for every stock Button in the app, not only custom subclasses; the
		// same applies to the CollectionView, ScrollView and WebView lines below.
		handlersCollection.AddHandler<Microsoft.Maui.Controls.Button, ButtonNoShadowHandler>();
		handlersCollection.AddHandler<BorderPicker, BorderPickerHandler>();
		handlersCollection.AddHandler<Microsoft.Maui.Controls.CollectionView, CollectionViewNoAnimatorHandler>();
		handlersCollection.AddHandler<Microsoft.Maui.Controls.ScrollView, ScrollViewCustomHandler>();
		handlersCollection.AddHandler<Microsoft.Maui.Controls.WebView, WebviewCustomHandler>();
		handlersCollection.AddHandler<ListViewCustom, ListViewBugFixRenderer>();
		handlersCollection.AddHandler<CustomEditor, CustomEditorHandler>();
		// SecureWebView is mapped separately from the stock WebView line above, so it gets its own
		// handler rather than WebviewCustomHandler.
		handlersCollection.AddHandler<SecureWebView, WebviewHandlerCustom>();
	}
#endif
}
