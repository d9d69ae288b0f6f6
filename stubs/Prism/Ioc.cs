// Stand-in for Prism.Ioc (Prism.Maui 9 / Prism.DryIoc.Maui): a container over MAUI's Microsoft.Extensions.DependencyInjection.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Prism.Navigation;

namespace Prism.Ioc
{
	/// <summary>
	/// Only type and instance registration is offered here; Prism's IContainerRegistry also
	/// registers through factory delegates and with a scoped lifetime.
	/// </summary>
	public interface IContainerRegistry
	{
		IContainerRegistry Register(Type from, Type to);
		IContainerRegistry RegisterSingleton(Type from, Type to);
		IContainerRegistry RegisterInstance(Type type, object instance);
		bool IsRegistered(Type type);
	}

	public interface IContainerProvider
	{
		/// <summary>Throws <see cref="ContainerResolutionException"/> for an interface or abstract type nothing registers.</summary>
		object Resolve(Type type);
	}

	public interface IContainerExtension : IContainerProvider, IContainerRegistry { }

	public class ContainerResolutionException(Type type, Exception inner = null)
		: Exception($"Could not resolve {type.FullName}", inner)
	{
		public Type ServiceType { get; } = type;
	}

	public static class ContainerLocator
	{
		public static IContainerProvider Container { get; internal set; }
	}

	public static class ContainerExtensions
	{
		public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));
		public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry r) where TTo : TFrom => r.Register(typeof(TFrom), typeof(TTo));
		public static IContainerRegistry Register<T>(this IContainerRegistry r) => r.Register(typeof(T), typeof(T));
		public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry r) where TTo : TFrom => r.RegisterSingleton(typeof(TFrom), typeof(TTo));
		public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry r) => r.RegisterSingleton(typeof(T), typeof(T));
		public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry r, T instance) => r.RegisterInstance(typeof(T), instance);
		public static bool IsRegistered<T>(this IContainerRegistry r) => r.IsRegistered(typeof(T));
	}

	/// <summary>Registrations go into the MauiAppBuilder's service collection; resolution uses the built provider,
	/// creates unregistered concrete classes itself, and hands pages and view models their page's navigation service.</summary>
	sealed class PrismContainer : IContainerExtension
	{
		readonly IServiceCollection _services;
		internal IServiceProvider Provider;
		internal readonly Dictionary<string, (Type View, Type ViewModel)> Views = new();
		internal readonly Dictionary<Type, Type> ViewModels = new();
		internal readonly Dictionary<string, (Type View, Type ViewModel)> Dialogs = new();
		INavigationService _scope;

		public PrismContainer(IServiceCollection services)
		{
			_services = services;
			foreach (var t in new[] { typeof(IContainerExtension), typeof(IContainerProvider), typeof(IContainerRegistry) })
				services.AddSingleton(t, this);
		}

		public IContainerRegistry Register(Type from, Type to) => Add(from, to, ServiceLifetime.Transient);
		public IContainerRegistry RegisterSingleton(Type from, Type to) => Add(from, to, ServiceLifetime.Singleton);

		public IContainerRegistry RegisterInstance(Type type, object instance)
		{
			_services.AddSingleton(type, instance);
			return this;
		}

		IContainerRegistry Add(Type from, Type to, ServiceLifetime lifetime)
		{
			_services.Add(from.IsGenericTypeDefinition
				? new ServiceDescriptor(from, to, lifetime)
				: new ServiceDescriptor(from, _ => Create(to), lifetime));
			return this;
		}

		public bool IsRegistered(Type type) => _services.Any(d => d.ServiceType == type
			|| (type.IsGenericType && d.ServiceType == type.GetGenericTypeDefinition()));

		public object Resolve(Type type)
		{
			if (type == typeof(INavigationService))
				return _scope ?? new PageNavigationService(this, null);
			object result;
			try
			{
				result = Provider?.GetService(type);
			}
			catch (Exception ex) when (ex is not ContainerResolutionException)
			{
				throw new ContainerResolutionException(type, ex);
			}
			if (result != null)
				return result;
			if (type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition && type != typeof(string))
				return Create(type);
			throw new ContainerResolutionException(type);
		}

		/// <summary>Builds <paramref name="type"/> with the longest constructor whose parameters can all be resolved.</summary>
		internal object Create(Type type)
		{
			foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
			{
				var ps = ctor.GetParameters();
				if (!ps.All(p => p.HasDefaultValue || CanResolve(p.ParameterType)))
					continue;
				var args = ps.Select(p => p.HasDefaultValue && !CanResolve(p.ParameterType) ? p.DefaultValue : Resolve(p.ParameterType)).ToArray();
				try
				{
					return ctor.Invoke(args);
				}
				catch (TargetInvocationException ex) when (ex.InnerException != null)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(ex.InnerException);
				}
			}
			throw new ContainerResolutionException(type);
		}

		/// <summary>Registered, or a plain concrete class (not a string, delegate or MAUI element) that can be built.</summary>
		bool CanResolve(Type t) => t == typeof(INavigationService) || IsRegistered(t)
			|| (t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t) && !typeof(BindableObject).IsAssignableFrom(t));

		/// <summary>Creates a registered view (and its view model) whose constructors get <paramref name="navigation"/>.</summary>
		internal object CreateView(Type view, Type viewModel, INavigationService navigation)
		{
			var old = _scope;
			_scope = navigation;
			try
			{
				var result = (BindableObject)Create(view);
				viewModel ??= ViewModels.GetValueOrDefault(view);
				if (result.BindingContext == null && viewModel != null)
					result.BindingContext = Create(viewModel);
				return result;
			}
			finally
			{
				_scope = old;
			}
		}

		/// <summary>Used by ViewModelLocator.AutowireViewModel while a view is being built.</summary>
		internal object CreateViewModelFor(Type view) =>
			ViewModels.TryGetValue(view, out var vm) ? Create(vm) : null;
	}
}
