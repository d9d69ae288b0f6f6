// Stand-in for Prism.PrismAppBuilder and MauiAppBuilder.UsePrism (Prism.Maui 9 / Prism.DryIoc.Maui), plus the registration extensions.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;
using Mopups.Interfaces;
using Mopups.Services;
using Prism.AppModel;
using Prism.Common;
using Prism.Dialogs;
using Prism.Events;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;

[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Mvvm")]
[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Behaviors")]
[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Navigation.Xaml")]
[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Dialogs.Xaml")]

namespace Prism
{
	public sealed class PrismAppBuilder
	{
		readonly PrismContainer _container;
		internal Func<IContainerProvider, INavigationService, Task> OnCreateWindow;

		internal PrismAppBuilder(PrismContainer container) => _container = container;

		/// <summary>Runs <paramref name="registerTypes"/> at once, before the MauiApp is built.</summary>
		public PrismAppBuilder RegisterTypes(Action<IContainerRegistry> registerTypes)
		{
			registerTypes(_container);
			return this;
		}

		public PrismAppBuilder CreateWindow(Func<IContainerProvider, INavigationService, Task> createWindow)
		{
			OnCreateWindow = createWindow;
			return this;
		}
	}

	public static class PrismMauiAppBuilderExtensions
	{
		/// <summary>Registers Prism's services, runs <paramref name="configure"/>, and makes the app's window through Prism.</summary>
		public static MauiAppBuilder UsePrism(this MauiAppBuilder builder, Action<PrismAppBuilder> configure)
		{
			var container = new PrismContainer(builder.Services);
			builder.Services.AddSingleton<EventAggregator>();
			builder.Services.AddSingleton<IEventAggregator>(sp => sp.GetRequiredService<EventAggregator>());
			builder.Services.AddSingleton<IPageDialogService, PageDialogService>();
			builder.Services.AddSingleton<IDialogViewRegistry>(new DialogViewRegistry(container));
			builder.Services.AddTransient<IDialogContainer, DialogContainerMarker>();
			container.RegisterForNavigation<NavigationPage>();
			var prism = new PrismAppBuilder(container);
			configure(prism);
			builder.Services.AddSingleton<IMauiInitializeService>(new Initializer(container));
			builder.Services.AddSingleton<IWindowCreator>(new WindowCreator(container, prism));
			return builder;
		}

		sealed class Initializer(PrismContainer container) : IMauiInitializeService
		{
			public void Initialize(IServiceProvider services)
			{
				container.Provider = services;
				ContainerLocator.Container = container;
			}
		}

		/// <summary>Makes the Window, then runs the CreateWindow callback to the end (blocking, as Prism does) with a
		/// navigation service bound to that window.</summary>
		sealed class WindowCreator(PrismContainer container, PrismAppBuilder prism) : IWindowCreator
		{
			public Window CreateWindow(Application app, IActivationState activationState)
			{
				container.Provider ??= activationState?.Context.Services;
				ContainerLocator.Container = container;
				var window = new Window();
				window.Stopped += (_, _) => Lifecycle(window, a => a.OnSleep());
				window.Resumed += (_, _) => Lifecycle(window, a => a.OnResume());
				PageNavigationService.CreatingWindow = window;
				prism.OnCreateWindow?.Invoke(container, new PageNavigationService(container, null, window)).GetAwaiter().GetResult();
				// Popups pushed while the window was being made are shown on it now.
				foreach (var popup in Mopups.Services.MopupService.Instance.PopupStack.Where(p => !window.Page.Navigation.ModalStack.Contains(p)))
					window.Page.Navigation.PushModalAsync(popup, false).GetAwaiter().GetResult();
				return window;
			}

			static void Lifecycle(Window window, Action<IApplicationLifecycleAware> action) =>
				MvvmHelpers.InvokeViewAndViewModelAction(MvvmHelpers.GetCurrentPage(window.Page), action);
		}
	}
}

namespace Prism.Ioc
{
	public static class NavigationRegistrationExtensions
	{
		/// <summary>Registers <paramref name="view"/> (with <paramref name="viewModel"/>, may be null) under <paramref name="name"/>.</summary>
		public static IContainerRegistry RegisterForNavigation(this IContainerRegistry registry, Type view, Type viewModel, string name)
		{
			var c = (PrismContainer)registry;
			c.Views[name ?? view.Name] = (view, viewModel);
			if (viewModel != null)
				c.ViewModels[view] = viewModel;
			return registry;
		}

		public static IContainerRegistry RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null) where TView : Page =>
			registry.RegisterForNavigation(typeof(TView), null, name);

		public static IContainerRegistry RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry, string name = null) where TView : Page =>
			registry.RegisterForNavigation(typeof(TView), typeof(TViewModel), name);

		public static IContainerRegistry RegisterDialog<TView>(this IContainerRegistry registry, string name = null) where TView : View
		{
			((PrismContainer)registry).Dialogs[name ?? typeof(TView).Name] = (typeof(TView), null);
			return registry;
		}
	}
}

namespace Prism.Plugin.Mopups
{
	public static class PopupRegistrationExtensions
	{
		/// <summary>IPopupNavigation = MopupService.Instance unless already registered; the navigation service sends PopupPages there.</summary>
		public static IContainerRegistry RegisterPopupNavigationService(this IContainerRegistry registry) =>
			registry.IsRegistered(typeof(IPopupNavigation)) ? registry : registry.RegisterInstance(typeof(IPopupNavigation), MopupService.Instance);
	}
}
