/*
 * Lets an implementing type add its own registrations to a Prism container registry.
 */
using Prism.Ioc;

namespace AgreeApp.Logics.Infrastructure.Ioc
{
    public interface IRegistry
    {
        void Register(IContainerRegistry containerRegistry);
    }
}
