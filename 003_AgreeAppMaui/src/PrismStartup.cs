/*
 * Sets up Prism for the app: the container gets the platform head's registrations first, then the
 * shared ones, and window creation then hands Prism's navigation service to the running App's
 * OnInitialized.
 */
using System.Threading.Tasks;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service;
using AgreeApp.Views;
using AgreeApp.Views.Service;
using Prism;
using Prism.Ioc;
using Prism.Navigation;

namespace AgreeAppMaui
{
	internal static class PrismStartup
	{
		public static void Configure(PrismAppBuilder builder, System.Action<IContainerRegistry> registerPlatform)
		{
			builder
				.RegisterTypes(delegate(IContainerRegistry containerRegistry)
				{
					registerPlatform(containerRegistry);
					RegisterTypes(containerRegistry);
				})
				.CreateWindow(OnAppStartTask);
		}

		private static void RegisterTypes(IContainerRegistry containerRegistry)
		{
			Ioc.Current.InitAndRegisterTypes(containerRegistry, new ServicesRegistry(),
				new NavigationRegistry(), new ViewServicesRegistry());
		}
		
		private static async Task OnAppStartTask(IContainerProvider containerProvider, INavigationService navigationService)
		{
			// If the current application is not an App, startup returns without calling
			// OnInitialized, so nothing here navigates.
			if (Application.Current is not App app)
				return;

			await app.OnInitialized(navigationService);
		}
	}
}
