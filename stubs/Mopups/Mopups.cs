// Stand-in for Mopups (PopupPage, IPopupNavigation, MopupService, ConfigureMopups): popups are shown as modal pages.
using Mopups.Interfaces;
using Mopups.Pages;

namespace Mopups.Pages
{
	public class PopupPage : ContentPage
	{
		public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
			BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

		public bool CloseWhenBackgroundIsClicked
		{
			get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
			set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
		}
	}
}

namespace Mopups.Interfaces
{
	public interface IPopupNavigation
	{
		IReadOnlyList<PopupPage> PopupStack { get; }
		Task PushAsync(PopupPage page, bool animate = true);
		Task PopAsync(bool animate = true);
		Task PopAllAsync(bool animate = true);
		Task RemovePageAsync(PopupPage page, bool animate = true);
	}
}

namespace Mopups.Services
{
	public class MopupService : IPopupNavigation
	{
		public static IPopupNavigation Instance { get; } = new MopupService();

		readonly List<PopupPage> _stack = new();

		public IReadOnlyList<PopupPage> PopupStack => _stack;

		/// <summary>Null while the first window is still being made: popups pushed then stay in the stack only.</summary>
		static INavigation Navigation => Application.Current?.Windows.FirstOrDefault()?.Page?.Navigation;

		public async Task PushAsync(PopupPage page, bool animate = true)
		{
			_stack.Add(page);
			if (Navigation is { } navigation)
				await navigation.PushModalAsync(page, animate);
		}

		public Task PopAsync(bool animate = true) =>
			_stack.Count == 0 ? throw new InvalidOperationException("No Page in PopupStack") : RemovePageAsync(_stack[^1], animate);

		public async Task PopAllAsync(bool animate = true)
		{
			while (_stack.Count > 0)
				await RemovePageAsync(_stack[^1], animate);
		}

		public async Task RemovePageAsync(PopupPage page, bool animate = true)
		{
			if (!_stack.Remove(page))
				throw new InvalidOperationException("The page has not been pushed yet or has been removed already");
			// MAUI can only pop the top modal page: pop down to the popup, then put back the ones above it.
			var navigation = Navigation;
			if (navigation == null || !navigation.ModalStack.Contains(page))
				return;
			var above = new Stack<Page>();
			while (navigation.ModalStack[^1] != page)
				above.Push(await navigation.PopModalAsync(false));
			await navigation.PopModalAsync(animate);
			while (above.Count > 0)
				await navigation.PushModalAsync(above.Pop(), false);
		}
	}
}

namespace Mopups.Hosting
{
	public static class AppHostBuilderExtensions
	{
		/// <summary>Popups are shown as modal pages, so nothing needs registering.</summary>
		public static MauiAppBuilder ConfigureMopups(this MauiAppBuilder builder) => builder;
	}
}
