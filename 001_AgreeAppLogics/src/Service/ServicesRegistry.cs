/*
 * Wires the logic layer's service interfaces to their implementations in the Prism container.
 * Prism calls Register once at startup; after that, view models and services receive these types
 * through constructor injection. Services that hold shared state are registered as singletons. The
 * rest are registered with plain Register, which gives a new instance on each resolve. API access
 * is registered as an open generic: a caller asks for IRest of its own API type, and the container
 * builds the matching wrapper.
 */
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Implements.Authentication;
using AgreeApp.Logics.Service.Implements.ChangePassword;
using AgreeApp.Logics.Service.Implements.Common;
using AgreeApp.Logics.Service.Implements.Contract;
using AgreeApp.Logics.Service.Implements.Documents;
using AgreeApp.Logics.Service.Implements.EmailVerification;
using AgreeApp.Logics.Service.Implements.Envelopes;
using AgreeApp.Logics.Service.Implements.Loading;
using AgreeApp.Logics.Service.Implements.MenuTablet;
using AgreeApp.Logics.Service.Implements.MyNumber;
using AgreeApp.Logics.Service.Implements.Notifications;
using AgreeApp.Logics.Service.Implements.Permission;
using AgreeApp.Logics.Service.Implements.Profile;
using AgreeApp.Logics.Service.Implements.SamlAuthentication;
using AgreeApp.Logics.Service.Implements.SignaturesPad;
using AgreeApp.Logics.Service.Implements.Template;
using AgreeApp.Logics.Service.Implements.Workflow;
using AgreeApp.Logics.Service.Interfaces.Authentication;
using AgreeApp.Logics.Service.Interfaces.ChangePassword;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.Contract;
using AgreeApp.Logics.Service.Interfaces.Documents;
using AgreeApp.Logics.Service.Interfaces.Downloads;
using AgreeApp.Logics.Service.Interfaces.EmailVerification;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Loading;
using AgreeApp.Logics.Service.Interfaces.MenuTablet;
using AgreeApp.Logics.Service.Interfaces.MyNumber;
using AgreeApp.Logics.Service.Interfaces.Notifications;
using AgreeApp.Logics.Service.Interfaces.Permission;
using AgreeApp.Logics.Service.Interfaces.Profile;
using AgreeApp.Logics.Service.Interfaces.SamlAuthentication;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Service.Interfaces.Template;
using AgreeApp.Logics.Service.Interfaces.Workflow;
using AgreeApp.Logics.Services.Implements.Common;
using Prism.Ioc;

namespace AgreeApp.Logics.Service;

/// <summary>
/// Registers the services of AgreeApp.Logics. Singletons keep state for the whole app: the
/// factory's cached clients and dialog strings, the encryption key, the loading overlay and the
/// event subscriptions. Refit APIs are reached through IRest&lt;TApi&gt;, which builds them with
/// IRestFactory. Concrete EventAggregator is the container's IEventAggregator singleton.
/// </summary>
public class ServicesRegistry : IRegistry
{
    public void Register(IContainerRegistry containerRegistry)
    {
        // One factory for the whole app, so every wrapper resolved through the open generic below
        // shares the same cached clients.
        containerRegistry.RegisterSingleton<IRestFactory, RestFactory>();
        // Open generic registration: resolving IRest of any API type closes RestApiWrapper over
        // that same type. A new API therefore needs no line of its own here. Each resolve gives a
        // new wrapper, but all wrappers share the singleton factory.
        containerRegistry.Register(typeof(IRest<>), typeof(RestApiWrapper<>));
        // A singleton, so every consumer uses the same key instance. Registering it with plain
        // Register would give each consumer its own instance.
        containerRegistry.RegisterSingleton<IEncryptionService, EncryptionService>();
        // A singleton, so a show call from one screen and a hide call from another act on the same
        // overlay state.
        containerRegistry.RegisterSingleton<ILoadingService, LoadingService>();
        containerRegistry.RegisterSingleton<IMenuTabletService, MenuTabletService>();
        // A singleton, so its event subscriptions stay alive for the app's lifetime and are not
        // repeated on each resolve.
        containerRegistry.RegisterSingleton<INotificationsService, NotificationsService>();
        // From here on every service is transient: each resolve builds a fresh object. These
        // services therefore must not keep state that other callers expect to see.
        containerRegistry.Register<ILogService, LogService>();
        containerRegistry.Register<IStorageService, StorageService>();
        containerRegistry.Register<INavigationInternalService, NavigationInternalService>();
        containerRegistry.Register<IDeviceInfoService, DeviceInfoService>();
        containerRegistry.Register<IDownloaderService, DownloaderService>();
        containerRegistry.Register<ISharingService, SharingService>();
        containerRegistry.Register<IPermissionService, PermissionService>();
        containerRegistry.Register<IAuthenticateService, AuthenticateService>();
        containerRegistry.Register<IChangePasswordService, ChangePasswordService>();
        containerRegistry.Register<IContractService, ContractService>();
        containerRegistry.Register<IDocumentService, DocumentService>();
        containerRegistry.Register<IEmailVerificationService, EmailVerificationService>();
        containerRegistry.Register<IEnvelopeService, EnvelopeService>();
        // Like its neighbours, this service is transient, so any card data it reads lives only as
        // long as the instance that read it.
        containerRegistry.Register<IMyNumberService, MyNumberService>();
        containerRegistry.Register<IProfileService, ProfileService>();
        containerRegistry.Register<ISamlAuthenticationService, SamlAuthenticationService>();
        containerRegistry.Register<ISignatureService, SignatureService>();
        containerRegistry.Register<ITemplateService, TemplateService>();
        // Registering the same interface again would replace this mapping, so keep one line per
        // interface.
        containerRegistry.Register<IWorkflowService, WorkflowService>();
    }
}
