using Prism.Ioc;

namespace AgreeApp.Logics.Infrastructure.Ioc
{
    /// <summary>
    /// Service locator over Prism's container, for code that is not built by the container.
    /// </summary>
    public class Ioc
    {
        public static Ioc Current { get; } = new Ioc();

        /// <summary>
        /// Gives null for a type that nothing registers (or before the container exists); a
        /// registered type whose construction fails still throws.
        /// </summary>
        public T Resolve<T>()
        {
            try
            {
                return ContainerLocator.Container is { } container ? container.Resolve<T>() : default;
            }
            catch (ContainerResolutionException ex) when (ex.ServiceType == typeof(T) && ex.InnerException == null)
            {
                return default;
            }
        }

        public void InitAndRegisterTypes(IContainerRegistry containerRegistry, params IRegistry[] registries)
        {
            foreach (var registry in registries)
                registry.Register(containerRegistry);
        }
    }
}
