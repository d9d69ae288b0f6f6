// Stand-in for Prism.Common (Prism.Maui 9): parameters, MvvmHelpers, UriParsingHelper.
using System.Collections;
using Mopups.Pages;
using Prism.AppModel;
using Prism.Dialogs;
using Prism.Navigation;

namespace Prism.Common
{
	public interface IParameters : IEnumerable<KeyValuePair<string, object>>
	{
		object this[string key] { get; }
		int Count { get; }
		IEnumerable<string> Keys { get; }
		void Add(string key, object value);
		bool ContainsKey(string key);
		T GetValue<T>(string key);
		bool TryGetValue<T>(string key, out T value);
	}

	public interface INavigationParametersInternal
	{
		void Add(string key, object value);
		bool ContainsKey(string key);
	}

	/// <summary>Ordered key/value list; values from a query string are strings and are converted on read.</summary>
	public abstract class ParametersBase : IParameters
	{
		readonly List<KeyValuePair<string, object>> _entries = new();

		protected ParametersBase() { }

		protected ParametersBase(string query)
		{
			foreach (var pair in (query ?? "").TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				var kv = pair.Split('=', 2);
				Add(Uri.UnescapeDataString(kv[0]), kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : null);
			}
		}

		public object this[string key] => _entries.FirstOrDefault(e => e.Key == key).Value;
		public int Count => _entries.Count;
		public IEnumerable<string> Keys => _entries.Select(e => e.Key);
		public void Add(string key, object value) => _entries.Add(new(key, value));
		public bool ContainsKey(string key) => _entries.Any(e => e.Key == key);
		public T GetValue<T>(string key) => TryGetValue(key, out T value) ? value : default;

		public bool TryGetValue<T>(string key, out T value)
		{
			foreach (var e in _entries.Where(e => e.Key == key))
			{
				if (TryConvert(e.Value, out value))
					return true;
			}
			value = default;
			return false;
		}

		static bool TryConvert<T>(object raw, out T value)
		{
			value = default;
			var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			try
			{
				switch (raw)
				{
					case null:
						return !type.IsValueType || type != typeof(T);
					case T t:
						value = t;
						return true;
					case string s when type.IsEnum:
						value = (T)Enum.Parse(type, s);
						return true;
					case IConvertible when type.IsEnum:
						value = (T)Enum.ToObject(type, raw);
						return true;
					case IConvertible when typeof(IConvertible).IsAssignableFrom(type):
						value = (T)Convert.ChangeType(raw, type, System.Globalization.CultureInfo.InvariantCulture);
						return true;
				}
			}
			catch (Exception ex) when (ex is FormatException or InvalidCastException or ArgumentException or OverflowException) { }
			return false;
		}

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public static class UriParsingHelper
	{
		public static string GetSegmentName(string segment) => segment.Split('?', 2)[0];

		static string Query(string segment) => segment.Contains('?') ? segment.Split('?', 2)[1] : null;

		/// <summary>The segment's query values, then the given parameters.</summary>
		public static IDialogParameters GetSegmentParameters(string segment, IDialogParameters parameters) =>
			Merge(new DialogParameters(Query(segment)), parameters);

		public static INavigationParameters GetSegmentParameters(string segment, INavigationParameters parameters) =>
			Merge(new NavigationParameters(Query(segment)), parameters);

		static T Merge<T>(T target, IParameters source) where T : IParameters
		{
			foreach (var kv in (IEnumerable<KeyValuePair<string, object>>)source ?? [])
				target.Add(kv.Key, kv.Value);
			return target;
		}
	}

	public static class MvvmHelpers
	{
		/// <summary>The page the user sees: top modal page (popups aside), then down NavigationPage, TabbedPage, FlyoutPage.</summary>
		public static Page GetCurrentPage(Page mainPage)
		{
			var page = mainPage?.Navigation.ModalStack.LastOrDefault(p => p is not PopupPage) ?? mainPage;
			return GetChild(page);
		}

		internal static Page GetChild(Page page) => Step(page) is var c && c != page ? GetChild(c) : page;

		/// <summary>One level down: a NavigationPage's or TabbedPage's current page, a FlyoutPage's detail.</summary>
		internal static Page Step(Page page) => page switch
		{
			NavigationPage { CurrentPage: { } c } => c,
			TabbedPage { CurrentPage: { } c } => c,
			FlyoutPage { Detail: { } d } => d,
			_ => page,
		};

		/// <summary>The NavigationPage back button: goes back through the navigation service of its current page.</summary>
		public static async Task HandleNavigationPageGoBack(NavigationPage navigationPage)
		{
			var page = navigationPage.CurrentPage;
			if (page != null && await CanNavigateAsync(page, new NavigationParameters()))
				await Navigation.Xaml.Navigation.GetNavigationService(page).GoBackAsync();
		}

		public static void InvokeViewAndViewModelAction<T>(object view, Action<T> action) where T : class
		{
			if (view is T v)
				action(v);
			if (view is BindableObject b && b.BindingContext is T vm && !ReferenceEquals(vm, view))
				action(vm);
		}

		public static Task<bool> CanNavigateAsync(object page, INavigationParameters parameters)
		{
			var ok = true;
			// Only IConfirmNavigation on the page and its view model is asked here. Prism's
			// CanNavigateAsync also awaits IConfirmNavigationAsync.
			InvokeViewAndViewModelAction<IConfirmNavigation>(page, c => ok &= c.CanNavigate(parameters));
			return Task.FromResult(ok);
		}

		public static void OnNavigatedFrom(object page, INavigationParameters parameters) =>
			InvokeViewAndViewModelAction<INavigatedAware>(page, a => a.OnNavigatedFrom(parameters));

		public static void OnNavigatedTo(object page, INavigationParameters parameters) =>
			InvokeViewAndViewModelAction<INavigatedAware>(page, a => a.OnNavigatedTo(parameters));

		public static async Task OnInitializedAsync(object page, INavigationParameters parameters)
		{
			if (page is IInitializeAsync v)
				await v.InitializeAsync(parameters);
			if (page is BindableObject b && b.BindingContext is IInitializeAsync vm && !ReferenceEquals(vm, page))
				await vm.InitializeAsync(parameters);
		}

		/// <summary>Destroys the page, its view model and the pages it holds.</summary>
		public static void DestroyPage(IView view)
		{
			switch (view)
			{
				case NavigationPage n:
					foreach (var p in n.Navigation.NavigationStack.Reverse())
						DestroyPage(p);
					break;
				case MultiPage<Page> m:
					foreach (var p in m.Children)
						DestroyPage(p);
					break;
				case FlyoutPage f:
					DestroyPage(f.Flyout);
					DestroyPage(f.Detail);
					break;
			}
			if (view != null)
				InvokeViewAndViewModelAction<IDestructible>(view, d => d.Destroy());
		}

		internal static void SetActive(Page page, bool active) =>
			InvokeViewAndViewModelAction<IActiveAware>(page, a => a.IsActive = active);

		internal static void OnAppearing(object page, bool appearing) =>
			InvokeViewAndViewModelAction<IPageLifecycleAware>(page, a => { if (appearing) a.OnAppearing(); else a.OnDisappearing(); });
	}
}
