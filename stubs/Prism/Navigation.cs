// Stand-in for Prism.Navigation (Prism.Maui 9 + Prism.Plugin.Mopups): parameters, aware interfaces, the page navigation service.
using Mopups.Interfaces;
using Mopups.Pages;
using Mopups.Services;
using Prism.Common;
using Prism.Ioc;

namespace Prism.Navigation
{
	public interface INavigationParameters : IParameters { }

	public class NavigationParameters : ParametersBase, INavigationParameters, INavigationParametersInternal
	{
		public NavigationParameters() { }
		public NavigationParameters(string query) : base(query) { }
	}

	public static class KnownNavigationParameters
	{
		public const string Animated = "animated";
		public const string NavigationMode = "__NavigationMode";
	}

	/// <summary>
	/// Only two modes exist in this stub; Prism's NavigationMode also has Forward and Refresh.
	/// </summary>
	public enum NavigationMode { Back, New }

	public interface INavigationResult
	{
		bool Success { get; }
		Exception Exception { get; }
	}

	public class NavigationResult : INavigationResult
	{
		public NavigationResult(bool success) => Success = success;
		public NavigationResult(Exception exception) => Exception = exception;
		public bool Success { get; }
		public Exception Exception { get; }
	}

	public class NavigationException(string message, object view = null, Exception innerException = null) : Exception(message, innerException)
	{
		public object View { get; } = view;
	}

	public interface INavigatedAware
	{
		void OnNavigatedFrom(INavigationParameters parameters);
		void OnNavigatedTo(INavigationParameters parameters);
	}

	public interface INavigationAware : INavigatedAware { }

	public interface IInitializeAsync
	{
		Task InitializeAsync(INavigationParameters parameters);
	}

	public interface IDestructible
	{
		void Destroy();
	}

	public interface IConfirmNavigation
	{
		bool CanNavigate(INavigationParameters parameters);
	}

	/// <summary>
	/// Only these three string-based members exist here; Prism's INavigationService navigates by
	/// Uri and also offers GoBackToAsync and GoBackToRootAsync.
	/// </summary>
	public interface INavigationService
	{
		/// <summary>"/A/B" replaces the window's page; "A/B" pushes from the current page; "?k=v" adds parameters.</summary>
		Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null);
		Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null);
		Task<INavigationResult> SelectTabAsync(string name, INavigationParameters parameters = null);
	}

	/// <summary>Navigation relative to <see cref="Page"/>, or to the window's current page when it is null.</summary>
	sealed class PageNavigationService(PrismContainer container, Page page, Window window = null) : INavigationService
	{
		internal Page Page = page;

		/// <summary>The window the CreateWindow callback is filling, before the app lists it.</summary>
		internal static Window CreatingWindow;

		Window Window => window ?? Page?.Window ?? Application.Current?.Windows.FirstOrDefault() ?? CreatingWindow;

		IPopupNavigation Popups => container.IsRegistered(typeof(IPopupNavigation))
			? (IPopupNavigation)container.Resolve(typeof(IPopupNavigation)) : MopupService.Instance;

		Page Current => Page is { } p ? MvvmHelpers.GetChild(p) : MvvmHelpers.GetCurrentPage(Window?.Page);

		static INavigationParameters For(string segment, INavigationParameters parameters, NavigationMode mode)
		{
			var p = UriParsingHelper.GetSegmentParameters(segment, parameters);
			if (!p.ContainsKey(KnownNavigationParameters.NavigationMode))
				p.Add(KnownNavigationParameters.NavigationMode, mode);
			return p;
		}

		static bool Animated(INavigationParameters p) => !p.TryGetValue(KnownNavigationParameters.Animated, out bool a) || a;

		public async Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null)
		{
			try
			{
				// A ".." segment is not taken as a go-back step here, unlike Prism's relative
				// navigation; it is passed on as a page name like any other segment.
				var segments = new Queue<string>(name.Split('/', StringSplitOptions.RemoveEmptyEntries));
				Page from = null;
				if (name.StartsWith('/') || Window?.Page == null)
					from = await Show(null, segments, parameters, true);
				while (segments.Count > 0)
					from = await Show(from, segments, parameters, false);
				return new NavigationResult(true);
			}
			catch (Exception ex)
			{
				return new NavigationResult(ex);
			}
		}

		Page Create(string segment)
		{
			var key = UriParsingHelper.GetSegmentName(segment);
			if (!container.Views.TryGetValue(key, out var reg))
				throw new NavigationException($"No page is registered for navigation with the name '{key}'");
			var nav = new PageNavigationService(container, null);
			var page = (Page)container.CreateView(reg.View, reg.ViewModel, nav);
			nav.Page = page;
			Xaml.Navigation.SetNavigationService(page, nav);
			// "TabbedPage?createTab=A&createTab=NavigationPage|B" builds the tabs, as Prism does.
			if (page is TabbedPage tabs && segment.Contains('?'))
				foreach (var q in segment.Split('?', 2)[1].Split('&').Where(q => q.StartsWith("createTab=")))
				{
					var tab = Uri.UnescapeDataString(q["createTab=".Length..]).Split('|');
					var child = Create(tab[^1]);
					tabs.Children.Add(tab.Length > 1 ? new NavigationPage(child) { Title = child.Title, IconImageSource = child.IconImageSource } : child);
				}
			// A selectedTab parameter is not read in this stub, whereas Prism selects the named
			// tab of a new TabbedPage.
			Watch(page);
			return page;
		}

		/// <summary>Lifecycle and IActiveAware calls for a page made here (and a tabbed page's tabs).</summary>
		static void Watch(Page page)
		{
			page.Appearing += (_, _) => MvvmHelpers.OnAppearing(page, true);
			page.Disappearing += (_, _) => MvvmHelpers.OnAppearing(page, false);
			if (page is not TabbedPage tabs)
				return;
			foreach (var child in tabs.Children)
				Watch(child is NavigationPage { RootPage: { } root } ? root : child);
			var active = MvvmHelpers.GetChild(tabs.CurrentPage);
			if (active != null)
				MvvmHelpers.SetActive(active, true);
			tabs.CurrentPageChanged += (_, _) =>
			{
				if (active != null)
					MvvmHelpers.SetActive(active, false);
				active = MvvmHelpers.GetChild(tabs.CurrentPage);
				if (active != null)
					MvvmHelpers.SetActive(active, true);
			};
		}

		/// <summary>OnNavigatedTo on the page and down its shown children (tab, navigation stack top, detail).</summary>
		static void NavigatedTo(Page page, INavigationParameters p)
		{
			for (var next = page; next != null; page = next)
			{
				MvvmHelpers.OnNavigatedTo(page, p);
				next = MvvmHelpers.Step(page) is var c && c != page ? c : null;
			}
		}

		/// <summary>Builds the next segment (an empty NavigationPage takes the following one as its root) and shows it:
		/// as the window's page, a popup through IPopupNavigation, onto the nearest NavigationPage, else modally.</summary>
		async Task<Page> Show(Page from, Queue<string> segments, INavigationParameters parameters, bool root)
		{
			var created = new List<(Page Page, INavigationParameters P)>();
			var page = await Build(segments, parameters, created);
			var p = created[0].P;
			var animated = Animated(p);
			var popups = Popups;
			var removed = new List<Page>();
			if ((root || page is not PopupPage) && popups.PopupStack.Count > 0)
			{
				removed.AddRange(popups.PopupStack.Reverse());
				await popups.PopAllAsync(false);
				if (from is PopupPage)
					from = null;
			}
			from ??= root || Page is null or PopupPage ? MvvmHelpers.GetCurrentPage(Window?.Page) : Page;
			var fromLeaf = from is PopupPage ? from : MvvmHelpers.GetChild(from);
			// The useModalNavigation parameter is not read here: a page goes onto the nearest
			// NavigationPage when there is one and is shown modally otherwise, whereas Prism lets
			// that parameter force either way.
			if (root)
			{
				var w = Window;
				var old = w.Page;
				while (old != null && old.Navigation.ModalStack.Count > 0)
					removed.Add(await old.Navigation.PopModalAsync(false));
				w.Page = page;
				if (old != null)
					removed.Add(old);
			}
			else if (page is PopupPage popup)
				await popups.PushAsync(popup, animated);
			else if (page is not NavigationPage && FindNavigationPage(from) is { } nav)
				await nav.PushAsync(page, animated);
			else
				await Window.Page.Navigation.PushModalAsync(page, animated);
			if (fromLeaf != null)
				MvvmHelpers.OnNavigatedFrom(fromLeaf, p);
			for (int i = 0; i < created.Count; i++)
				if (i < created.Count - 1)
					MvvmHelpers.OnNavigatedTo(created[i].Page, created[i].P);
				else
					NavigatedTo(created[i].Page, created[i].P);
			removed.ForEach(MvvmHelpers.DestroyPage);
			return created[^1].Page;
		}

		async Task<Page> Build(Queue<string> segments, INavigationParameters parameters, List<(Page, INavigationParameters)> created)
		{
			var segment = segments.Dequeue();
			var p = For(segment, parameters, NavigationMode.New);
			var page = Create(segment);
			created.Add((page, p));
			await MvvmHelpers.OnInitializedAsync(page, p);
			if (page is TabbedPage tabs)
				foreach (var tab in tabs.Children)
					await MvvmHelpers.OnInitializedAsync(MvvmHelpers.GetChild(tab), p);
			if (page is NavigationPage { CurrentPage: null } nav && segments.Count > 0)
				await nav.PushAsync(await Build(segments, parameters, created), false);
			return page;
		}

		static NavigationPage FindNavigationPage(Element e)
		{
			for (; e != null; e = e.Parent)
				if (e is NavigationPage n)
					return n;
			return null;
		}

		public async Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null)
		{
			try
			{
				var p = For("", parameters, NavigationMode.Back);
				var animated = Animated(p);
				var popups = Popups;
				Page removed;
				if (Page is PopupPage own && popups.PopupStack.Contains(own))
					await popups.RemovePageAsync((PopupPage)(removed = own), animated);
				else if (popups.PopupStack.Count > 0)
				{
					removed = popups.PopupStack[^1];
					await popups.PopAsync(animated);
				}
				else
					removed = await PopPage(animated);
				if (removed == null)
					return new NavigationResult(new NavigationException("There is no page to go back from", Page));
				MvvmHelpers.OnNavigatedFrom(MvvmHelpers.GetChild(removed), p);
				MvvmHelpers.OnNavigatedTo(MvvmHelpers.GetCurrentPage(Window.Page), p);
				MvvmHelpers.DestroyPage(removed);
				return new NavigationResult(true);
			}
			catch (Exception ex)
			{
				return new NavigationResult(ex);
			}
		}

		/// <summary>Pops the nearest NavigationPage holding more than its root, else the modal page holding the current page.</summary>
		async Task<Page> PopPage(bool animated)
		{
			var current = Page ?? MvvmHelpers.GetCurrentPage(Window.Page);
			for (Element e = current; e != null; e = e.Parent)
			{
				if (e is NavigationPage nav && nav.Navigation.NavigationStack.Count > 1)
					return await nav.PopAsync(animated);
				if (e is Page modal && Window.Navigation.ModalStack.Contains(modal))
					return await Window.Navigation.PopModalAsync(animated);
			}
			return null;
		}

		public async Task<INavigationResult> SelectTabAsync(string name, INavigationParameters parameters = null)
		{
			try
			{
				var key = UriParsingHelper.GetSegmentName(name);
				var view = container.Views.TryGetValue(key, out var reg) ? reg.View : null;
				Element e = Current;
				while (e != null && e is not TabbedPage)
					e = e.Parent;
				if (e is not TabbedPage tabs)
					throw new NavigationException("No TabbedPage found to select a tab on", Page);
				bool Is(Page c) => c != null && (c.GetType() == view || c.GetType().Name == key || c.BindingContext?.GetType().Name == key);
				var tab = tabs.Children.FirstOrDefault(c => Is(c) || (c is NavigationPage n && Is(n.RootPage)))
					?? throw new NavigationException($"No tab for '{key}'", tabs);
				var p = For(name, parameters, NavigationMode.New);
				var old = MvvmHelpers.GetChild(tabs.CurrentPage);
				tabs.CurrentPage = tab;
				if (old != null)
					MvvmHelpers.OnNavigatedFrom(old, p);
				NavigatedTo(tab, p);
				return new NavigationResult(true);
			}
			catch (Exception ex)
			{
				return new NavigationResult(ex);
			}
		}
	}
}

namespace Prism.Navigation.Xaml
{
	public static class Navigation
	{
		static readonly BindableProperty NavigationServiceProperty =
			BindableProperty.CreateAttached("NavigationService", typeof(INavigationService), typeof(Navigation), null);

		/// <summary>The page's own navigation service (made on first use for pages not built by navigation).</summary>
		public static INavigationService GetNavigationService(Page page)
		{
			if (page.GetValue(NavigationServiceProperty) is not INavigationService service)
				page.SetValue(NavigationServiceProperty, service = new PageNavigationService((PrismContainer)ContainerLocator.Container, page));
			return service;
		}

		internal static void SetNavigationService(Page page, INavigationService service) => page.SetValue(NavigationServiceProperty, service);
	}
}
