#pragma warning disable
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.ApiDefinitions.ChangePassword;
using AgreeApp.Logics.ApiDefinitions.Contract;
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.ApiDefinitions.MyNumber;
using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.ApiDefinitions.SamlAuthentication;
using AgreeApp.Logics.ApiDefinitions.Share;
using AgreeApp.Logics.ApiDefinitions.Signatures;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.ApiDefinitions.Verification;
using AgreeApp.Logics.ApiDefinitions.Workflow;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using Prism.Ioc;
using Refit;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;

namespace Refit.Implementation;

/// <summary>
/// Holds every Refit client class for the logic layer's API interfaces as private nested types.
/// DebuggerNonUserCode makes the debugger step through these forwarding methods into the calling
/// code, ExcludeFromCodeCoverage keeps them out of coverage figures, and EditorBrowsable(Never)
/// hides the type from IntelliSense; none of these change how a request is built or sent.
/// </summary>
[ExcludeFromCodeCoverage]
[DebuggerNonUserCode]
[global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
[global::System.Reflection.Obfuscation(Exclude = true)]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
internal static class GeneratedAgreeApp_Logics
{
    /// <summary>
    /// ModuleInitializer makes the runtime call this empty method once when the module loads. The
    /// method does no work itself. What counts is its DynamicDependency, which tells the IL trimmer
    /// to keep every member of GeneratedAgreeApp_Logics, including the private nested client
    /// classes that no code references statically and that are therefore reachable only by
    /// reflection. Without it a trimmed build could drop those classes and client creation would
    /// fail at run time.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.All, typeof(global::Refit.Implementation.GeneratedAgreeApp_Logics))]
    [ModuleInitializer]
    public static void Initialize()
    {
    }

    /// <summary>
    /// Client for IAuthenticateApi covering six operations: Login, RegisterDeviceToken,
    /// DeleteDeviceToken, SpVersionGet, RefreshToken and UserLogout. Each is written twice, a
    /// public method and an explicit interface implementation, and both send the same request. A
    /// call through an IAuthenticateApi reference always reaches the explicit copy, because C# maps
    /// an interface member to its explicit implementation ahead of a public method with the same
    /// signature.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsAuthenticationIAuthenticateApi : global::AgreeApp.Logics.ApiDefinitions.Authentication.IAuthenticateApi
    {
        /// <summary>
        /// HttpClient handed to every request function, so whatever base address, default headers
        /// and handlers it was built with apply to all six operations; it is set only in the
        /// constructor.
        /// </summary>
        public global::System.Net.Http.HttpClient Client { get; }
        /// <summary>
        /// Refit builder that, given a method name and its parameter-type list, returns a function
        /// of (HttpClient, object[]) producing the request task; readonly, so an instance always
        /// uses the builder it was created with.
        /// </summary>
        readonly global::Refit.IRequestBuilder requestBuilder;

        /// <summary>
        /// Stores both values as passed; nothing is validated here, so a null builder first shows
        /// up as a NullReferenceException when an API method runs.
        /// </summary>
        public AgreeAppLogicsApiDefinitionsAuthenticationIAuthenticateApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// Parameter types of Login in declaration order, LoginRequest then CancellationToken.
        /// Together with the name "Login" they identify the interface method whose Refit attributes
        /// describe the request, so any change to that method's parameter list must be mirrored
        /// here or the builder cannot find it.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Authentication.LoginRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Login(req, ct) runs in three steps: it packs { req, ct }, asks the builder for the
        /// function for "Login" with the two types above, and calls that function with Client and
        /// the array. The function returns object, and the cast to
        /// Task&lt;IApiResponse&lt;LoginReponse&gt;&gt; must agree with the interface's return
        /// type, or it throws InvalidCastException before anything is awaited.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.LoginReponse>> Login(global::AgreeApp.Logics.ApiDefinitions.Authentication.LoginRequest request, global::System.Threading.CancellationToken token)
        {
            // Values must sit in the same order as the type list: index 0 the LoginRequest, index
            // 1 the token. Refit passes a CancellationToken argument through to the HTTP send, so
            // cancelling the token aborts the request.
            var ______arguments = new object[] { request, token };
            // The request function is fetched from the builder on every call rather than kept in a
            // field, so each invocation repeats the builder's lookup of "Login".
            var ______func = requestBuilder.BuildRestResultFuncForMethod("Login", ______typeParameters);
            // ConfigureAwait(false) lets this method finish on a thread-pool thread instead of the
            // caller's synchronization context, which avoids a deadlock when a UI thread blocks on
            // the task. Because the return type is IApiResponse, Refit reports HTTP error statuses
            // inside the response object instead of throwing ApiException, so callers must inspect
            // it.
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.LoginReponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        /// <summary>
        /// RegisterDeviceTokenRequest then CancellationToken. Like every static array here it is
        /// built once, before the class is first used, and shared by all instances.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Authentication.RegisterDeviceTokenRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Same three-step path as Login: { request, token } goes to the function the builder
        /// returns for "RegisterDeviceToken", and the result is cast to
        /// Task&lt;IApiResponse&lt;RegisterDeviceTokenReponse&gt;&gt;. A failed status comes back
        /// inside that response, so success has to be checked there rather than assumed from the
        /// absence of an exception.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.RegisterDeviceTokenReponse>> RegisterDeviceToken(global::AgreeApp.Logics.ApiDefinitions.Authentication.RegisterDeviceTokenRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("RegisterDeviceToken", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.RegisterDeviceTokenReponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Authentication.DeleteDeviceTokenRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Forwards to the builder's function for "DeleteDeviceToken" with ______typeParameters1,
        /// returning IApiResponse&lt;DeleteDeviceTokenReponse&gt;. Every call makes a fresh
        /// two-element arguments array, so concurrent calls on one instance share nothing but
        /// Client and the builder.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.DeleteDeviceTokenReponse>> DeleteDeviceToken(global::AgreeApp.Logics.ApiDefinitions.Authentication.DeleteDeviceTokenRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteDeviceToken", ______typeParameters1);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.DeleteDeviceTokenReponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        /// <summary>
        /// The name and this list together select the method for SpVersionGet; the list is what
        /// would tell apart two interface methods that share a name.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Authentication.SpVersionGetRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// SpVersionGet(request, token) packs both values, runs the "SpVersionGet" function against
        /// Client and awaits Task&lt;IApiResponse&lt;SpVersionGetResponse&gt;&gt;. Nothing here
        /// reads the response; status and body are left entirely to the caller.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.SpVersionGetResponse>> SpVersionGet(global::AgreeApp.Logics.ApiDefinitions.Authentication.SpVersionGetRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SpVersionGet", ______typeParameters2);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.SpVersionGetResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Authentication.RefreshTokenRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// RefreshToken follows the same path with ______typeParameters3, { RefreshTokenRequest,
        /// CancellationToken }. Because the method is async, an exception thrown by the builder's
        /// lookup or by the cast is stored in the returned task, not thrown at the call site, so it
        /// appears when the caller awaits.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.RefreshTokenResponse>> RefreshToken(global::AgreeApp.Logics.ApiDefinitions.Authentication.RefreshTokenRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("RefreshToken", ______typeParameters3);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.RefreshTokenResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Authentication.UserLogoutRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// UserLogout sends the request built for "UserLogout" and hands back
        /// IApiResponse&lt;UserLogoutResponse&gt;. The instance keeps no login state, so logging
        /// out changes nothing in this object and later calls still go through the same Client.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.UserLogoutResponse>> UserLogout(global::AgreeApp.Logics.ApiDefinitions.Authentication.UserLogoutRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("UserLogout", ______typeParameters4);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.UserLogoutResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Authentication.LoginRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IAuthenticateApi.Login, the copy that interface callers reach. It uses
        /// ______typeParameters5, a separate array with the same two types as ______typeParameters,
        /// so it resolves to the same interface method and builds the same request as the public
        /// Login above.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.LoginReponse>> global::AgreeApp.Logics.ApiDefinitions.Authentication.IAuthenticateApi.Login(global::AgreeApp.Logics.ApiDefinitions.Authentication.LoginRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("Login", ______typeParameters5);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.LoginReponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Authentication.RegisterDeviceTokenRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Interface-facing RegisterDeviceToken: the name "RegisterDeviceToken" and
        /// ______typeParameters6 match the public copy, and since Refit reads the request shape
        /// from the interface method, both copies always send identical requests.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.RegisterDeviceTokenReponse>> global::AgreeApp.Logics.ApiDefinitions.Authentication.IAuthenticateApi.RegisterDeviceToken(global::AgreeApp.Logics.ApiDefinitions.Authentication.RegisterDeviceTokenRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("RegisterDeviceToken", ______typeParameters6);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.RegisterDeviceTokenReponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Authentication.DeleteDeviceTokenRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit DeleteDeviceToken. Trace: a call with (r, ct) builds { r, ct }, gets the
        /// builder's function for "DeleteDeviceToken" with ______typeParameters7, runs it on
        /// Client, and awaits and returns Task&lt;IApiResponse&lt;DeleteDeviceTokenReponse&gt;&gt;.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.DeleteDeviceTokenReponse>> global::AgreeApp.Logics.ApiDefinitions.Authentication.IAuthenticateApi.DeleteDeviceToken(global::AgreeApp.Logics.ApiDefinitions.Authentication.DeleteDeviceTokenRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteDeviceToken", ______typeParameters7);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.DeleteDeviceTokenReponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Authentication.SpVersionGetRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit SpVersionGet, pairing the name with ______typeParameters8. If the name string
        /// and the interface method's name ever differ, the builder finds no method and the
        /// returned task ends in that exception instead of sending anything.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.SpVersionGetResponse>> global::AgreeApp.Logics.ApiDefinitions.Authentication.IAuthenticateApi.SpVersionGet(global::AgreeApp.Logics.ApiDefinitions.Authentication.SpVersionGetRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SpVersionGet", ______typeParameters8);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.SpVersionGetResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters9 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Authentication.RefreshTokenRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit RefreshToken with ______typeParameters9. No retry happens in this method, so a
        /// refresh that fails is reported once, through the returned IApiResponse or an exception
        /// on await.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.RefreshTokenResponse>> global::AgreeApp.Logics.ApiDefinitions.Authentication.IAuthenticateApi.RefreshToken(global::AgreeApp.Logics.ApiDefinitions.Authentication.RefreshTokenRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("RefreshToken", ______typeParameters9);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.RefreshTokenResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters10 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Authentication.UserLogoutRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit UserLogout, the last IAuthenticateApi member. The arguments array and
        /// ______typeParameters10 both hold exactly two entries, one value per declared parameter,
        /// in the same order.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.UserLogoutResponse>> global::AgreeApp.Logics.ApiDefinitions.Authentication.IAuthenticateApi.UserLogout(global::AgreeApp.Logics.ApiDefinitions.Authentication.UserLogoutRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("UserLogout", ______typeParameters10);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Authentication.UserLogoutResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for IChangePasswordApi with two operations, ForgotPassReset and ForgotPassChange,
    /// each present as a public method and as an explicit implementation. Client and the builder
    /// work as in the authentication client: set once in the constructor and used by every call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsChangePasswordIChangePasswordApi : global::AgreeApp.Logics.ApiDefinitions.ChangePassword.IChangePasswordApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        /// <summary>
        /// Same contract as every constructor here: both values are stored unchecked, and the
        /// instance is usable at once because nothing else needs setting.
        /// </summary>
        public AgreeAppLogicsApiDefinitionsChangePasswordIChangePasswordApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// ForgotPassResetRequest then CancellationToken, matched to ForgotPassReset by position;
        /// the explicit copy below has its own array, ______typeParameters1, with the same
        /// contents.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassResetRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// ForgotPassReset(request, token) builds { request, token }, runs the builder's function
        /// for "ForgotPassReset" on Client and awaits
        /// Task&lt;IApiResponse&lt;ForgotPassResetResponse&gt;&gt;. The task completes only after
        /// the HTTP exchange and Refit's response handling finish.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassResetResponse>> ForgotPassReset(global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassResetRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("ForgotPassReset", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassResetResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassChangeRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// ForgotPassChange uses ______typeParameters0 and returns
        /// IApiResponse&lt;ForgotPassChangeResponse&gt;. The two password operations share nothing
        /// between calls, so this object behaves the same whichever is called first.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassChangeResponse>> ForgotPassChange(global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassChangeRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("ForgotPassChange", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassChangeResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassResetRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IChangePasswordApi.ForgotPassReset, reached by interface callers; it sends
        /// exactly what the public copy sends, using the identical type list held in
        /// ______typeParameters1.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassResetResponse>> global::AgreeApp.Logics.ApiDefinitions.ChangePassword.IChangePasswordApi.ForgotPassReset(global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassResetRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("ForgotPassReset", ______typeParameters1);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassResetResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassChangeRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit ForgotPassChange with ______typeParameters2. The cast target repeats the
        /// interface's return type, so changing the response type in the interface means changing
        /// it in this cast too.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassChangeResponse>> global::AgreeApp.Logics.ApiDefinitions.ChangePassword.IChangePasswordApi.ForgotPassChange(global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassChangeRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("ForgotPassChange", ______typeParameters2);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.ChangePassword.ForgotPassChangeResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for IContractApi with a single operation, SearchContract. It also implements
    /// ISubContextRootServerApi, so a type test for that interface is true for this client and
    /// false for every other class here; no member of this class exists only for that interface.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsContractIContractApi : global::AgreeApp.Logics.ApiDefinitions.Contract.IContractApi, global::AgreeApp.Logics.Infrastructure.Network.Base.ISubContextRootServerApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsContractIContractApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// ISearchRequest, ParallelInfo and CancellationToken. The first entry is the interface
        /// type, not a concrete request class, because the list must match the declared parameter
        /// types; any object implementing ISearchRequest is accepted at run time.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Share.ISearchRequest), typeof(global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// SearchContract(search, parallel, ct) packs { search, parallel, ct }, runs the
        /// "SearchContract" function on Client and returns
        /// IApiResponse&lt;ContractSearchResponse&gt;. Three values go in here where most methods
        /// pass two, and their order must match the type list exactly.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Contract.ContractSearchResponse>> SearchContract(global::AgreeApp.Logics.ApiDefinitions.Share.ISearchRequest contractSearchRequest, global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo parallelInfo, global::System.Threading.CancellationToken cancellationToken)
        {
            // parallelInfo sits at index 1, between the search request and the token, matching the
            // middle entry of ______typeParameters; swapping the two would hand the builder's
            // function values of the wrong type for their positions.
            var ______arguments = new object[] { contractSearchRequest, parallelInfo, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SearchContract", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Contract.ContractSearchResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Share.ISearchRequest), typeof(global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IContractApi.SearchContract with ______typeParameters0, the same three-type
        /// list. SearchEnvelope in the envelope client uses an identical list, so only the method
        /// name and the builder each instance holds tell the two apart.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Contract.ContractSearchResponse>> global::AgreeApp.Logics.ApiDefinitions.Contract.IContractApi.SearchContract(global::AgreeApp.Logics.ApiDefinitions.Share.ISearchRequest contractSearchRequest, global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo parallelInfo, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { contractSearchRequest, parallelInfo, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SearchContract", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Contract.ContractSearchResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for IContractApiLegacy with one operation, GenerateTransLoginUrl. Unlike the
    /// IContractApi client it implements no second interface, so a type test for
    /// ISubContextRootServerApi is false for it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsContractIContractApiLegacy : global::AgreeApp.Logics.ApiDefinitions.Contract.IContractApiLegacy
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsContractIContractApiLegacy(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// TransLoginUrlRequest then CancellationToken, the parameter list of the public
        /// GenerateTransLoginUrl.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Contract.TransLoginUrlRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GenerateTransLoginUrl(req, ct) builds { req, ct }, runs the "GenerateTransLoginUrl"
        /// function on Client and awaits Task&lt;IApiResponse&lt;TransLoginUrlResponse&gt;&gt;.
        /// Whatever the response carries stays inside it; this method does not look at the body.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Contract.TransLoginUrlResponse>> GenerateTransLoginUrl(global::AgreeApp.Logics.ApiDefinitions.Contract.TransLoginUrlRequest transLoginUrlRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { transLoginUrlRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GenerateTransLoginUrl", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Contract.TransLoginUrlResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Contract.TransLoginUrlRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IContractApiLegacy.GenerateTransLoginUrl with ______typeParameters0; interface
        /// callers always land here rather than on the public copy.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Contract.TransLoginUrlResponse>> global::AgreeApp.Logics.ApiDefinitions.Contract.IContractApiLegacy.GenerateTransLoginUrl(global::AgreeApp.Logics.ApiDefinitions.Contract.TransLoginUrlRequest transLoginUrlRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { transLoginUrlRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GenerateTransLoginUrl", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Contract.TransLoginUrlResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for IDocumentApi with ten operations: GetDocumentDetail, GetDocumentStatus,
    /// ResendDocument, GetAll, GetTsPdf, AdditionalField, SignerChange, UpdateStatus, SyncDocuments
    /// and GetSignerReport. The public copies use ______typeParameters and then
    /// ______typeParameters0 through 8, and the explicit copies use 9 through 18 in the same order.
    /// For example, GetAll is fourth, so its public copy uses ______typeParameters2 and its
    /// explicit copy ______typeParameters12.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsDocumentsIDocumentApi : global::AgreeApp.Logics.ApiDefinitions.Documents.IDocumentApi
    {
        /// <summary>
        /// Shared by all ten operations; a request for one document and a request for the document
        /// list go through the same HttpClient and its handlers.
        /// </summary>
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsDocumentsIDocumentApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// DocumentDetailRequest then CancellationToken for GetDocumentDetail; the explicit copy's
        /// matching array is ______typeParameters9.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentDetailRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetDocumentDetail packs { documenDetailRequest, cancellationToken } and awaits
        /// Task&lt;IApiResponse&lt;DocumentDetailResponse&gt;&gt; from the "GetDocumentDetail"
        /// function. Values reach that function by position, so the local parameter names play no
        /// part in the call.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentDetailResponse>> GetDocumentDetail(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentDetailRequest documenDetailRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documenDetailRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetDocumentDetail", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentDetailResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentStatusRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetDocumentStatus takes a DocumentStatusRequest named signerInfoRequest and returns
        /// IApiResponse&lt;DocumentStatusResponse&gt;. Only the type list { DocumentStatusRequest,
        /// CancellationToken } and the name "GetDocumentStatus" decide which request is built.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentStatusResponse>> GetDocumentStatus(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentStatusRequest signerInfoRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { signerInfoRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetDocumentStatus", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentStatusResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentResendRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// ResendDocument runs the "ResendDocument" function with ______typeParameters1 and returns
        /// IApiResponse&lt;DocumentResendResponse&gt;. Each call sends one request and nothing here
        /// remembers earlier calls, so calling it twice sends twice.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentResendResponse>> ResendDocument(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentResendRequest documentResendRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentResendRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("ResendDocument", ______typeParameters1);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentResendResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAllRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetAll uses ______typeParameters2, { DocumentAllRequest, CancellationToken }. Any
        /// filtering travels inside DocumentAllRequest; this method adds nothing of its own to the
        /// request.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAllResponse>> GetAll(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAllRequest documentAllRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentAllRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAll", ______typeParameters2);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAllResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetTsPdfRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetTsPdf returns IApiResponse&lt;DocumentGetTsPdfResponse&gt;. How the content is
        /// carried in that response is set by the response type and the interface method Refit
        /// reads, not by this forwarding code.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetTsPdfResponse>> GetTsPdf(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetTsPdfRequest documentGetTsPdfRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentGetTsPdfRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetTsPdf", ______typeParameters3);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetTsPdfResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAdditionalFieldRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// AdditionalField pairs the name "AdditionalField" with ______typeParameters4 and returns
        /// IApiResponse&lt;DocumentAdditionalFieldResponse&gt; to the caller unchanged.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAdditionalFieldResponse>> AdditionalField(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAdditionalFieldRequest documentAdditionalFieldRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentAdditionalFieldRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("AdditionalField", ______typeParameters4);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAdditionalFieldResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.SignerChangeRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// SignerChange takes a SignerChangeRequest in a parameter named documentResendRequest and
        /// returns IApiResponse&lt;SignerChangeResponse&gt;. As everywhere here, the value reaches
        /// the builder's function by its slot in the array, not by name.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.SignerChangeResponse>> SignerChange(global::AgreeApp.Logics.ApiDefinitions.Documents.SignerChangeRequest documentResendRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentResendRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SignerChange", ______typeParameters5);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.SignerChangeResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.UpdateStatusResquest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// UpdateStatus with ______typeParameters6, { UpdateStatusResquest, CancellationToken }.
        /// The envelope client also has an UpdateStatus, taking EnvelopeUpdateStatusResquest; the
        /// two are separate methods on separate interfaces with different type lists.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.UpdateStatusResponse>> UpdateStatus(global::AgreeApp.Logics.ApiDefinitions.Documents.UpdateStatusResquest documentResendRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentResendRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("UpdateStatus", ______typeParameters6);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.UpdateStatusResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAutoLinkRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// SyncDocuments packs a DocumentAutoLinkRequest and the token and awaits
        /// IApiResponse&lt;DocumentAutoLinkResponse&gt; from the "SyncDocuments" function. The
        /// method name and the request type's name differ, and only the method name goes to the
        /// builder.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAutoLinkResponse>> SyncDocuments(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAutoLinkRequest syncDocsRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { syncDocsRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SyncDocuments", ______typeParameters7);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAutoLinkResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetSignerReportRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetSignerReport, the last public IDocumentApi method, uses ______typeParameters8 and
        /// returns IApiResponse&lt;DocumentGetSignerReportResponse&gt;.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetSignerReportResponse>> GetSignerReport(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetSignerReportRequest getSignerReportRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { getSignerReportRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetSignerReport", ______typeParameters8);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetSignerReportResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters9 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentDetailRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IDocumentApi.GetDocumentDetail, with the same name and the same two types held
        /// in ______typeParameters9, so interface callers get the request the public copy would
        /// send.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentDetailResponse>> global::AgreeApp.Logics.ApiDefinitions.Documents.IDocumentApi.GetDocumentDetail(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentDetailRequest documenDetailRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documenDetailRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetDocumentDetail", ______typeParameters9);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentDetailResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters10 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentStatusRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit GetDocumentStatus with ______typeParameters10. As in every method here, the
        /// cancellation token is forwarded, not checked, so an already-cancelled token is left for
        /// the request function and HttpClient to act on.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentStatusResponse>> global::AgreeApp.Logics.ApiDefinitions.Documents.IDocumentApi.GetDocumentStatus(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentStatusRequest signerInfoRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { signerInfoRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetDocumentStatus", ______typeParameters10);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentStatusResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters11 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentResendRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit ResendDocument with ______typeParameters11. Trace: (r, ct) becomes { r, ct },
        /// the "ResendDocument" function runs with Client and that array, and the result is awaited
        /// as Task&lt;IApiResponse&lt;DocumentResendResponse&gt;&gt;.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentResendResponse>> global::AgreeApp.Logics.ApiDefinitions.Documents.IDocumentApi.ResendDocument(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentResendRequest documentResendRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentResendRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("ResendDocument", ______typeParameters11);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentResendResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters12 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAllRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit GetAll, paired with ______typeParameters12: the public GetAll uses suffix 2,
        /// and in this class each explicit copy's suffix is ten above its public copy's.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAllResponse>> global::AgreeApp.Logics.ApiDefinitions.Documents.IDocumentApi.GetAll(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAllRequest documentAllRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentAllRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAll", ______typeParameters12);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAllResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters13 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetTsPdfRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit GetTsPdf with ______typeParameters13. Like every method here it sets no timeout
        /// of its own, so the wait is bounded only by the token and by Client's own timeout.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetTsPdfResponse>> global::AgreeApp.Logics.ApiDefinitions.Documents.IDocumentApi.GetTsPdf(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetTsPdfRequest documentGetTsPdfRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentGetTsPdfRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetTsPdf", ______typeParameters13);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetTsPdfResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters14 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAdditionalFieldRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit AdditionalField with ______typeParameters14, forwarding the
        /// DocumentAdditionalFieldRequest unchanged as argument 0.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAdditionalFieldResponse>> global::AgreeApp.Logics.ApiDefinitions.Documents.IDocumentApi.AdditionalField(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAdditionalFieldRequest documentAdditionalFieldRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentAdditionalFieldRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("AdditionalField", ______typeParameters14);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAdditionalFieldResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters15 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.SignerChangeRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit SignerChange with ______typeParameters15. Because the method is async, an
        /// exception from the lookup or the cast is carried by the returned task rather than thrown
        /// synchronously.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.SignerChangeResponse>> global::AgreeApp.Logics.ApiDefinitions.Documents.IDocumentApi.SignerChange(global::AgreeApp.Logics.ApiDefinitions.Documents.SignerChangeRequest documentResendRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentResendRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SignerChange", ______typeParameters15);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.SignerChangeResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters16 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.UpdateStatusResquest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IDocumentApi.UpdateStatus with ______typeParameters16, returning
        /// IApiResponse&lt;UpdateStatusResponse&gt;.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.UpdateStatusResponse>> global::AgreeApp.Logics.ApiDefinitions.Documents.IDocumentApi.UpdateStatus(global::AgreeApp.Logics.ApiDefinitions.Documents.UpdateStatusResquest documentResendRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentResendRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("UpdateStatus", ______typeParameters16);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.UpdateStatusResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters17 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAutoLinkRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit SyncDocuments with ______typeParameters17, sending the same
        /// DocumentAutoLinkRequest-based request as the public copy.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAutoLinkResponse>> global::AgreeApp.Logics.ApiDefinitions.Documents.IDocumentApi.SyncDocuments(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAutoLinkRequest syncDocsRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { syncDocsRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SyncDocuments", ______typeParameters17);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentAutoLinkResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters18 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetSignerReportRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit GetSignerReport with ______typeParameters18, the last of this class's twenty
        /// static type arrays.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetSignerReportResponse>> global::AgreeApp.Logics.ApiDefinitions.Documents.IDocumentApi.GetSignerReport(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetSignerReportRequest getSignerReportRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { getSignerReportRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetSignerReport", ______typeParameters18);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentGetSignerReportResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for IDocumentSignetApi with one operation, Signet. It also implements ILongTimeApi,
    /// so a type test for ILongTimeApi is true for it; the same holds for the license-format,
    /// envelope-sign and template-registration clients, and for no other class here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsDocumentsIDocumentSignetApi : global::AgreeApp.Logics.ApiDefinitions.Documents.IDocumentSignetApi, global::AgreeApp.Logics.Infrastructure.Network.Base.ILongTimeApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsDocumentsIDocumentSignetApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// DocumentSignetRequest then CancellationToken; the explicit copy's ______typeParameters0
        /// holds the same pair.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentSignetRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Signet(request, ct) builds { request, ct }, runs the "Signet" function on Client and
        /// awaits IApiResponse&lt;DocumentSignetResponse&gt;. Nothing in this method limits how
        /// long the call may take; only the token and Client's configuration do.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentSignetResponse>> Signet(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentSignetRequest documentSignetRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentSignetRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("Signet", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentSignetResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentSignetRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IDocumentSignetApi.Signet with ______typeParameters0, the copy that interface
        /// callers reach.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentSignetResponse>> global::AgreeApp.Logics.ApiDefinitions.Documents.IDocumentSignetApi.Signet(global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentSignetRequest documentSignetRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { documentSignetRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("Signet", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Documents.DocumentSignetResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for IEnvelopeApi with ten operations, from SearchEnvelope to
    /// GetFileDataSignerAttachment. SearchEnvelope and ResendEnvelope take a ParallelInfo between
    /// request and token, so their arguments and type arrays hold three entries, while the other
    /// eight methods pass two.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsEnvelopesIEnvelopeApi : global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsEnvelopesIEnvelopeApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// ISearchRequest, ParallelInfo, CancellationToken, the same list SearchContract uses; here
        /// it is paired with the name "SearchEnvelope".
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Share.ISearchRequest), typeof(global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// SearchEnvelope(search, parallel, ct) packs the three values in that order and awaits
        /// IApiResponse&lt;EnvelopeSearchResponse&gt;. The ISearchRequest may be any
        /// implementation, since only its declared type appears in the list.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSearchResponse>> SearchEnvelope(global::AgreeApp.Logics.ApiDefinitions.Share.ISearchRequest envelopeSearchRequest, global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo parallelInfo, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeSearchRequest, parallelInfo, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SearchEnvelope", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSearchResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignInfoRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetEnvelopeSignInfo uses ______typeParameters0 and returns
        /// IApiResponse&lt;EnvelopeSignInfoResponse&gt;, built from whatever the
        /// EnvelopeSignInfoRequest holds.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignInfoResponse>> GetEnvelopeSignInfo(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignInfoRequest envelopeSignInfoRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeSignInfoRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetEnvelopeSignInfo", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignInfoResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeStatusRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetEnvelopeStatus forwards an EnvelopeStatusRequest and the token to the
        /// "GetEnvelopeStatus" function. No result is cached here, so asking for the status again
        /// sends another request.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeStatusResponse>> GetEnvelopeStatus(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeStatusRequest envelopeStatusRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeStatusRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetEnvelopeStatus", ______typeParameters1);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeStatusResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        /// <summary>
        /// EnvelopeResendRequest, ParallelInfo, CancellationToken: with the search list, one of the
        /// two three-entry lists in this class.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeResendRequest), typeof(global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// ResendEnvelope(r, p, ct) builds { r, p, ct }, runs the "ResendEnvelope" function and
        /// returns IApiResponse&lt;EnvelopeResendResponse&gt;; p must stay at index 1 to match
        /// ______typeParameters2.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeResendResponse>> ResendEnvelope(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeResendRequest envelopeResendRequest, global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo parallelInfo, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeResendRequest, parallelInfo, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("ResendEnvelope", ______typeParameters2);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeResendResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerChangeRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// ChangeSigner is named "ChangeSigner" while its request type is
        /// EnvelopeSignerChangeRequest; the builder receives the method name, and the request
        /// object goes in as argument 0.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerChangeResponse>> ChangeSigner(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerChangeRequest envelopeSignerChangeRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeSignerChangeRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("ChangeSigner", ______typeParameters3);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerChangeResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeUpdateStatusResquest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// UpdateStatus with ______typeParameters4, { EnvelopeUpdateStatusResquest,
        /// CancellationToken }, returning IApiResponse&lt;EnvelopeUpdateStatusResponse&gt;.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeUpdateStatusResponse>> UpdateStatus(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeUpdateStatusResquest envelopeUpdateStatusRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeUpdateStatusRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("UpdateStatus", ______typeParameters4);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeUpdateStatusResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerCommentRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// SignerComment forwards an EnvelopeSignerCommentRequest and returns
        /// IApiResponse&lt;EnvelopeSignerCommentResponse&gt; exactly as the builder's function
        /// produced it.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerCommentResponse>> SignerComment(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerCommentRequest envelopeSignerCommentRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeSignerCommentRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SignerComment", ______typeParameters5);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerCommentResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeRejectSignRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// RejectSign uses ______typeParameters6; the server's answer to the rejection reaches the
        /// caller only through the returned response.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeRejectSignResponse>> RejectSign(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeRejectSignRequest envelopeRejectSignRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeRejectSignRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("RejectSign", ______typeParameters6);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeRejectSignResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerAttachmentRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetSignerAttachment uses ______typeParameters7 and returns
        /// IApiResponse&lt;EnvelopeSignerAttachmentResponse&gt;.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerAttachmentResponse>> GetSignerAttachment(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerAttachmentRequest envelopeSignerAttachmentRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeSignerAttachmentRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetSignerAttachment", ______typeParameters7);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerAttachmentResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeFileDataSignerAttachmentRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetFileDataSignerAttachment, the last public IEnvelopeApi method, uses
        /// ______typeParameters8 and returns
        /// IApiResponse&lt;EnvelopeFileDataSignerAttachmentResponse&gt;.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeFileDataSignerAttachmentResponse>> GetFileDataSignerAttachment(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeFileDataSignerAttachmentRequest envelopeFileDataSignerAttachmentRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeFileDataSignerAttachmentRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetFileDataSignerAttachment", ______typeParameters8);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeFileDataSignerAttachmentResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters9 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Share.ISearchRequest), typeof(global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IEnvelopeApi.SearchEnvelope with ______typeParameters9, three entries like the
        /// public copy's array and in the same order.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSearchResponse>> global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeApi.SearchEnvelope(global::AgreeApp.Logics.ApiDefinitions.Share.ISearchRequest envelopeSearchRequest, global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo parallelInfo, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeSearchRequest, parallelInfo, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SearchEnvelope", ______typeParameters9);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSearchResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters10 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignInfoRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit GetEnvelopeSignInfo with ______typeParameters10, the interface-facing twin of
        /// the public method using ______typeParameters0.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignInfoResponse>> global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeApi.GetEnvelopeSignInfo(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignInfoRequest envelopeSignInfoRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeSignInfoRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetEnvelopeSignInfo", ______typeParameters10);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignInfoResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters11 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeStatusRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit GetEnvelopeStatus with ______typeParameters11, awaiting
        /// Task&lt;IApiResponse&lt;EnvelopeStatusResponse&gt;&gt;.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeStatusResponse>> global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeApi.GetEnvelopeStatus(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeStatusRequest envelopeStatusRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeStatusRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetEnvelopeStatus", ______typeParameters11);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeStatusResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters12 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeResendRequest), typeof(global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit ResendEnvelope with ______typeParameters12, keeping the request, ParallelInfo,
        /// token order of the public copy.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeResendResponse>> global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeApi.ResendEnvelope(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeResendRequest envelopeResendRequest, global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo parallelInfo, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeResendRequest, parallelInfo, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("ResendEnvelope", ______typeParameters12);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeResendResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters13 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerChangeRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit ChangeSigner with ______typeParameters13, sending the same request as the
        /// public ChangeSigner.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerChangeResponse>> global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeApi.ChangeSigner(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerChangeRequest envelopeSignerChangeRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeSignerChangeRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("ChangeSigner", ______typeParameters13);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerChangeResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters14 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeUpdateStatusResquest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IEnvelopeApi.UpdateStatus with ______typeParameters14, returning
        /// IApiResponse&lt;EnvelopeUpdateStatusResponse&gt;.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeUpdateStatusResponse>> global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeApi.UpdateStatus(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeUpdateStatusResquest envelopeUpdateStatusRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeUpdateStatusRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("UpdateStatus", ______typeParameters14);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeUpdateStatusResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters15 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerCommentRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit SignerComment with ______typeParameters15, forwarding the comment request
        /// unchanged as argument 0.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerCommentResponse>> global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeApi.SignerComment(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerCommentRequest envelopeSignerCommentRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeSignerCommentRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SignerComment", ______typeParameters15);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerCommentResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters16 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeRejectSignRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit RejectSign with ______typeParameters16; an exception from the lookup or the
        /// cast is carried by the returned task.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeRejectSignResponse>> global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeApi.RejectSign(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeRejectSignRequest envelopeRejectSignRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeRejectSignRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("RejectSign", ______typeParameters16);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeRejectSignResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters17 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerAttachmentRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit GetSignerAttachment with ______typeParameters17.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerAttachmentResponse>> global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeApi.GetSignerAttachment(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerAttachmentRequest envelopeSignerAttachmentRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeSignerAttachmentRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetSignerAttachment", ______typeParameters17);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignerAttachmentResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters18 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeFileDataSignerAttachmentRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit GetFileDataSignerAttachment with ______typeParameters18, the last of this
        /// class's twenty type arrays.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeFileDataSignerAttachmentResponse>> global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeApi.GetFileDataSignerAttachment(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeFileDataSignerAttachmentRequest envelopeFileDataSignerAttachmentRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeFileDataSignerAttachmentRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetFileDataSignerAttachment", ______typeParameters18);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeFileDataSignerAttachmentResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for IEnvelopeLicenseFormatCheckApi with one operation, CheckDriverLicenseFormat. Like
    /// the Signet client it also implements ILongTimeApi, and its only method takes a ParallelInfo
    /// as well.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsEnvelopesIEnvelopeLicenseFormatCheckApi : global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeLicenseFormatCheckApi, global::AgreeApp.Logics.Infrastructure.Network.Base.ILongTimeApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsEnvelopesIEnvelopeLicenseFormatCheckApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// EnvelopeLicenseFormatCheckRequest, ParallelInfo, CancellationToken, in the order the
        /// values are packed below.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeLicenseFormatCheckRequest), typeof(global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// CheckDriverLicenseFormat(req, p, ct) builds { req, p, ct }, runs the
        /// "CheckDriverLicenseFormat" function on Client and awaits
        /// IApiResponse&lt;EnvelopeLicenseFormatCheckResponse&gt;; the outcome of the check is
        /// inside that response.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeLicenseFormatCheckResponse>> CheckDriverLicenseFormat(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeLicenseFormatCheckRequest licenseFormatCheckRequest, global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo parallelInfo, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { licenseFormatCheckRequest, parallelInfo, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("CheckDriverLicenseFormat", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeLicenseFormatCheckResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeLicenseFormatCheckRequest), typeof(global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IEnvelopeLicenseFormatCheckApi.CheckDriverLicenseFormat with
        /// ______typeParameters0, the same three-type list as the public copy.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeLicenseFormatCheckResponse>> global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeLicenseFormatCheckApi.CheckDriverLicenseFormat(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeLicenseFormatCheckRequest licenseFormatCheckRequest, global::AgreeApp.Logics.Infrastructure.Network.Refit.ParallelInfo parallelInfo, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { licenseFormatCheckRequest, parallelInfo, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("CheckDriverLicenseFormat", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeLicenseFormatCheckResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for IEnvelopeSignApi with one operation, SignEnvelope, and, like the Signet client,
    /// also an ILongTimeApi.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsEnvelopesIEnvelopeSignApi : global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeSignApi, global::AgreeApp.Logics.Infrastructure.Network.Base.ILongTimeApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsEnvelopesIEnvelopeSignApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// EnvelopeSignRequest then CancellationToken; ______typeParameters0 below holds the same
        /// pair for the explicit copy.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// SignEnvelope(request, ct) builds { request, ct }, runs the "SignEnvelope" function and
        /// awaits IApiResponse&lt;EnvelopeSignResponse&gt;. One call sends one request; no retry
        /// happens here.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignResponse>> SignEnvelope(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignRequest envelopeSignRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeSignRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SignEnvelope", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IEnvelopeSignApi.SignEnvelope with ______typeParameters0, the copy that
        /// interface callers reach.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignResponse>> global::AgreeApp.Logics.ApiDefinitions.Envelopes.IEnvelopeSignApi.SignEnvelope(global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignRequest envelopeSignRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { envelopeSignRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SignEnvelope", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Envelopes.EnvelopeSignResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for IMyNumberApi with two operations, RegistrationReady and Registration. This class
    /// keeps nothing between the two calls, so any required order between them is enforced
    /// elsewhere, not here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsMyNumberIMyNumberApi : global::AgreeApp.Logics.ApiDefinitions.MyNumber.IMyNumberApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsMyNumberIMyNumberApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// MyNumberRegistrationReadyRequest then CancellationToken, for RegistrationReady.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationReadyRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// RegistrationReady forwards its request and token to the "RegistrationReady" function and
        /// returns IApiResponse&lt;MyNumberRegistrationReadyResponse&gt;.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationReadyResponse>> RegistrationReady(global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationReadyRequest registrationReadyRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { registrationReadyRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("RegistrationReady", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationReadyResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Registration uses ______typeParameters0, { MyNumberRegistrationRequest,
        /// CancellationToken }, and returns IApiResponse&lt;MyNumberRegistrationResponse&gt;; the
        /// names "Registration" and "RegistrationReady" are distinct strings, so each finds its own
        /// method.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationResponse>> Registration(global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationRequest registrationRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { registrationRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("Registration", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationReadyRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IMyNumberApi.RegistrationReady with ______typeParameters1.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationReadyResponse>> global::AgreeApp.Logics.ApiDefinitions.MyNumber.IMyNumberApi.RegistrationReady(global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationReadyRequest registrationReadyRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { registrationReadyRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("RegistrationReady", ______typeParameters1);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationReadyResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IMyNumberApi.Registration with ______typeParameters2, awaiting
        /// Task&lt;IApiResponse&lt;MyNumberRegistrationResponse&gt;&gt;.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationResponse>> global::AgreeApp.Logics.ApiDefinitions.MyNumber.IMyNumberApi.Registration(global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationRequest registrationRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { registrationRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("Registration", ______typeParameters2);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.MyNumber.MyNumberRegistrationResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for IUserApi with five operations: GetAllUsers, UserUpdate, UserAuthPinCode,
    /// UserDelete and AccountDelete. The public copies use ______typeParameters through
    /// ______typeParameters3 and the explicit copies ______typeParameters4 through 8, in the same
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsProfileIUserApi : global::AgreeApp.Logics.ApiDefinitions.Profile.IUserApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsProfileIUserApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// UserSearchRequest then CancellationToken for GetAllUsers.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Profile.UserSearchRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetAllUsers(userSearchRequest, token) builds { userSearchRequest, token }, runs the
        /// "GetAllUsers" function and awaits IApiResponse&lt;UserSearchResponse&gt;; any search
        /// criteria travel inside the request object.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserSearchResponse>> GetAllUsers(global::AgreeApp.Logics.ApiDefinitions.Profile.UserSearchRequest userSearchRequest, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { userSearchRequest, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAllUsers", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserSearchResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Profile.UserUpdateRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// UserUpdate uses ______typeParameters0 and returns
        /// IApiResponse&lt;UserUpdateResponse&gt;; this object caches no user data, so nothing here
        /// needs refreshing after an update.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserUpdateResponse>> UserUpdate(global::AgreeApp.Logics.ApiDefinitions.Profile.UserUpdateRequest userUpdateRequest, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { userUpdateRequest, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("UserUpdate", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserUpdateResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Profile.UserAuthPinCodeRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// UserAuthPinCode forwards a UserAuthPinCodeRequest to the "UserAuthPinCode" function and
        /// returns the server's IApiResponse&lt;UserAuthPinCodeResponse&gt; unchanged.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserAuthPinCodeResponse>> UserAuthPinCode(global::AgreeApp.Logics.ApiDefinitions.Profile.UserAuthPinCodeRequest userAuthPinCodeRequest, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { userAuthPinCodeRequest, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("UserAuthPinCode", ______typeParameters1);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserAuthPinCodeResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Profile.UserDeleteRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// UserDelete uses ______typeParameters2; whether the deletion took effect is known only
        /// from the returned response.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserDeleteResponse>> UserDelete(global::AgreeApp.Logics.ApiDefinitions.Profile.UserDeleteRequest userDeleteRequest, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { userDeleteRequest, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("UserDelete", ______typeParameters2);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserDeleteResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Profile.AccountDeleteRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// AccountDelete uses ______typeParameters3 and the name "AccountDelete", a separate method
        /// from UserDelete with its own request and response types.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.AccountDeleteResponse>> AccountDelete(global::AgreeApp.Logics.ApiDefinitions.Profile.AccountDeleteRequest accountDeleteRequest, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { accountDeleteRequest, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("AccountDelete", ______typeParameters3);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.AccountDeleteResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Profile.UserSearchRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IUserApi.GetAllUsers with ______typeParameters4.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserSearchResponse>> global::AgreeApp.Logics.ApiDefinitions.Profile.IUserApi.GetAllUsers(global::AgreeApp.Logics.ApiDefinitions.Profile.UserSearchRequest userSearchRequest, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { userSearchRequest, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAllUsers", ______typeParameters4);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserSearchResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Profile.UserUpdateRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit UserUpdate with ______typeParameters5, sending the same request as the public
        /// copy.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserUpdateResponse>> global::AgreeApp.Logics.ApiDefinitions.Profile.IUserApi.UserUpdate(global::AgreeApp.Logics.ApiDefinitions.Profile.UserUpdateRequest userUpdateRequest, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { userUpdateRequest, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("UserUpdate", ______typeParameters5);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserUpdateResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Profile.UserAuthPinCodeRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit UserAuthPinCode with ______typeParameters6.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserAuthPinCodeResponse>> global::AgreeApp.Logics.ApiDefinitions.Profile.IUserApi.UserAuthPinCode(global::AgreeApp.Logics.ApiDefinitions.Profile.UserAuthPinCodeRequest userAuthPinCodeRequest, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { userAuthPinCodeRequest, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("UserAuthPinCode", ______typeParameters6);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserAuthPinCodeResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Profile.UserDeleteRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit UserDelete with ______typeParameters7, awaiting
        /// Task&lt;IApiResponse&lt;UserDeleteResponse&gt;&gt;.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserDeleteResponse>> global::AgreeApp.Logics.ApiDefinitions.Profile.IUserApi.UserDelete(global::AgreeApp.Logics.ApiDefinitions.Profile.UserDeleteRequest userDeleteRequest, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { userDeleteRequest, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("UserDelete", ______typeParameters7);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.UserDeleteResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Profile.AccountDeleteRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit AccountDelete with ______typeParameters8, the last of this class's ten type
        /// arrays.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.AccountDeleteResponse>> global::AgreeApp.Logics.ApiDefinitions.Profile.IUserApi.AccountDelete(global::AgreeApp.Logics.ApiDefinitions.Profile.AccountDeleteRequest accountDeleteRequest, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { accountDeleteRequest, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("AccountDelete", ______typeParameters8);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Profile.AccountDeleteResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for ISamlAuthenticationApi with one operation, GetSamlAuthRequest, written as a
    /// public method and as an explicit implementation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsSamlAuthenticationISamlAuthenticationApi : global::AgreeApp.Logics.ApiDefinitions.SamlAuthentication.ISamlAuthenticationApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsSamlAuthenticationISamlAuthenticationApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// SamlAuthRequest then CancellationToken.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.SamlAuthentication.SamlAuthRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetSamlAuthRequest(request, token) builds { request, token }, runs the
        /// "GetSamlAuthRequest" function on Client and awaits IApiResponse&lt;SamlAuthResponse&gt;;
        /// this method only fetches and returns it.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.SamlAuthentication.SamlAuthResponse>> GetSamlAuthRequest(global::AgreeApp.Logics.ApiDefinitions.SamlAuthentication.SamlAuthRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetSamlAuthRequest", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.SamlAuthentication.SamlAuthResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.SamlAuthentication.SamlAuthRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit ISamlAuthenticationApi.GetSamlAuthRequest with ______typeParameters0, reached
        /// by interface callers.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.SamlAuthentication.SamlAuthResponse>> global::AgreeApp.Logics.ApiDefinitions.SamlAuthentication.ISamlAuthenticationApi.GetSamlAuthRequest(global::AgreeApp.Logics.ApiDefinitions.SamlAuthentication.SamlAuthRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetSamlAuthRequest", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.SamlAuthentication.SamlAuthResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for ISignatureApi with three operations, GetSignature, RegisterImprint and
    /// DeleteImprint; the public copies use ______typeParameters, 0 and 1, and the explicit copies
    /// 2, 3 and 4.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsSignaturesISignatureApi : global::AgreeApp.Logics.ApiDefinitions.Signatures.ISignatureApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsSignaturesISignatureApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// GetSignatureRequest then CancellationToken.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Signatures.GetSignatureRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetSignature forwards its request to the "GetSignature" function and awaits
        /// IApiResponse&lt;GetSignatureResponse&gt;.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Signatures.GetSignatureResponse>> GetSignature(global::AgreeApp.Logics.ApiDefinitions.Signatures.GetSignatureRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetSignature", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Signatures.GetSignatureResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Signatures.SignatureRegisterRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// RegisterImprint takes a SignatureRegisterRequest and returns
        /// IApiResponse&lt;SignatureRegisterReponse&gt;; the cast must name that response type
        /// exactly as the interface does.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Signatures.SignatureRegisterReponse>> RegisterImprint(global::AgreeApp.Logics.ApiDefinitions.Signatures.SignatureRegisterRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("RegisterImprint", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Signatures.SignatureRegisterReponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Signatures.DeleteSignatureRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// DeleteImprint takes a DeleteSignatureRequest and returns
        /// IApiResponse&lt;DeleteSignatureResponse&gt;; registering and deleting share no state in
        /// this object.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Signatures.DeleteSignatureResponse>> DeleteImprint(global::AgreeApp.Logics.ApiDefinitions.Signatures.DeleteSignatureRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteImprint", ______typeParameters1);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Signatures.DeleteSignatureResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Signatures.GetSignatureRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit ISignatureApi.GetSignature with ______typeParameters2.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Signatures.GetSignatureResponse>> global::AgreeApp.Logics.ApiDefinitions.Signatures.ISignatureApi.GetSignature(global::AgreeApp.Logics.ApiDefinitions.Signatures.GetSignatureRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetSignature", ______typeParameters2);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Signatures.GetSignatureResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Signatures.SignatureRegisterRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit RegisterImprint with ______typeParameters3.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Signatures.SignatureRegisterReponse>> global::AgreeApp.Logics.ApiDefinitions.Signatures.ISignatureApi.RegisterImprint(global::AgreeApp.Logics.ApiDefinitions.Signatures.SignatureRegisterRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("RegisterImprint", ______typeParameters3);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Signatures.SignatureRegisterReponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Signatures.DeleteSignatureRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit DeleteImprint with ______typeParameters4.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Signatures.DeleteSignatureResponse>> global::AgreeApp.Logics.ApiDefinitions.Signatures.ISignatureApi.DeleteImprint(global::AgreeApp.Logics.ApiDefinitions.Signatures.DeleteSignatureRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteImprint", ______typeParameters4);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Signatures.DeleteSignatureResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for ITemplateApi with six operations: SearchTemplate, DetailTemplate,
    /// GetTemplateDocument, GetFolder, GetPlan and GetApproverUser. Each takes its request as a
    /// parameter named body plus a token; the explicit copies use ______typeParameters5 through 10.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsTemplateITemplateApi : global::AgreeApp.Logics.ApiDefinitions.Template.ITemplateApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsTemplateITemplateApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// TemplateSearchRequest then CancellationToken, for SearchTemplate.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateSearchRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// SearchTemplate(body, ct) builds { body, ct }, runs the "SearchTemplate" function on
        /// Client and awaits IApiResponse&lt;TemplateSearchResponse&gt;.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateSearchResponse>> SearchTemplate(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateSearchRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SearchTemplate", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateSearchResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateDetailRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// DetailTemplate uses ______typeParameters0, { TemplateDetailRequest, CancellationToken },
        /// and returns IApiResponse&lt;TemplateDetailResponse&gt;.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateDetailResponse>> DetailTemplate(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateDetailRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("DetailTemplate", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateDetailResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateGetDocumentRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetTemplateDocument uses ______typeParameters1 and returns
        /// IApiResponse&lt;TemplateGetDocumentResponse&gt;.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateGetDocumentResponse>> GetTemplateDocument(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateGetDocumentRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetTemplateDocument", ______typeParameters1);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateGetDocumentResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.FolderGetRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetFolder uses ______typeParameters2; FolderGetRequest and FolderGetResponse belong to
        /// the template interface even though their names mention folders.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.FolderGetResponse>> GetFolder(global::AgreeApp.Logics.ApiDefinitions.Template.FolderGetRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetFolder", ______typeParameters2);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.FolderGetResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters3 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.PlanGetRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetPlan uses ______typeParameters3 and returns IApiResponse&lt;PlanGetResponse&gt;.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.PlanGetResponse>> GetPlan(global::AgreeApp.Logics.ApiDefinitions.Template.PlanGetRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetPlan", ______typeParameters3);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.PlanGetResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters4 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.ApproverUserRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetApproverUser uses ______typeParameters4 and returns
        /// IApiResponse&lt;ApproverUserResponse&gt;, the last public ITemplateApi method.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.ApproverUserResponse>> GetApproverUser(global::AgreeApp.Logics.ApiDefinitions.Template.ApproverUserRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetApproverUser", ______typeParameters4);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.ApproverUserResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters5 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateSearchRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit ITemplateApi.SearchTemplate with ______typeParameters5; each explicit suffix in
        /// this class is five above its public copy's, with the unnumbered array counting as the
        /// first.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateSearchResponse>> global::AgreeApp.Logics.ApiDefinitions.Template.ITemplateApi.SearchTemplate(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateSearchRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SearchTemplate", ______typeParameters5);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateSearchResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters6 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateDetailRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit DetailTemplate with ______typeParameters6.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateDetailResponse>> global::AgreeApp.Logics.ApiDefinitions.Template.ITemplateApi.DetailTemplate(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateDetailRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("DetailTemplate", ______typeParameters6);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateDetailResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters7 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateGetDocumentRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit GetTemplateDocument with ______typeParameters7.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateGetDocumentResponse>> global::AgreeApp.Logics.ApiDefinitions.Template.ITemplateApi.GetTemplateDocument(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateGetDocumentRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetTemplateDocument", ______typeParameters7);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateGetDocumentResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters8 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.FolderGetRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit GetFolder with ______typeParameters8.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.FolderGetResponse>> global::AgreeApp.Logics.ApiDefinitions.Template.ITemplateApi.GetFolder(global::AgreeApp.Logics.ApiDefinitions.Template.FolderGetRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetFolder", ______typeParameters8);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.FolderGetResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters9 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.PlanGetRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit GetPlan with ______typeParameters9.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.PlanGetResponse>> global::AgreeApp.Logics.ApiDefinitions.Template.ITemplateApi.GetPlan(global::AgreeApp.Logics.ApiDefinitions.Template.PlanGetRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetPlan", ______typeParameters9);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.PlanGetResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters10 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.ApproverUserRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit GetApproverUser with ______typeParameters10, the last of this class's twelve
        /// type arrays.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.ApproverUserResponse>> global::AgreeApp.Logics.ApiDefinitions.Template.ITemplateApi.GetApproverUser(global::AgreeApp.Logics.ApiDefinitions.Template.ApproverUserRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetApproverUser", ______typeParameters10);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.ApproverUserResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for ITemplateRegistForSpApi with one operation, RegistTemplate, and also an
    /// ILongTimeApi like the Signet and envelope-sign clients.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsTemplateITemplateRegistForSpApi : global::AgreeApp.Logics.ApiDefinitions.Template.ITemplateRegistForSpApi, global::AgreeApp.Logics.Infrastructure.Network.Base.ILongTimeApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsTemplateITemplateRegistForSpApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// TemplateRegistRequest then CancellationToken.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateRegistRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// RegistTemplate(body, ct) builds { body, ct }, runs the "RegistTemplate" function and
        /// awaits IApiResponse&lt;TemplateRegistResponse&gt;. The template data travels inside
        /// body; this method adds nothing to it.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateRegistResponse>> RegistTemplate(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateRegistRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("RegistTemplate", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateRegistResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateRegistRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit ITemplateRegistForSpApi.RegistTemplate with ______typeParameters0.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateRegistResponse>> global::AgreeApp.Logics.ApiDefinitions.Template.ITemplateRegistForSpApi.RegistTemplate(global::AgreeApp.Logics.ApiDefinitions.Template.TemplateRegistRequest body, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { body, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("RegistTemplate", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Template.TemplateRegistResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for IEmailVerificationApi with two operations, SendVerificationEmail and VerifyEmail.
    /// This object keeps nothing between them, so it does not check that a mail was sent before a
    /// verification is attempted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsVerificationIEmailVerificationApi : global::AgreeApp.Logics.ApiDefinitions.Verification.IEmailVerificationApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsVerificationIEmailVerificationApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// MailSendRequest then CancellationToken, for SendVerificationEmail.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Verification.MailSendRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// SendVerificationEmail forwards its request to the "SendVerificationEmail" function and
        /// awaits IApiResponse&lt;MailSendResponse&gt;; calling it again sends another request.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Verification.MailSendResponse>> SendVerificationEmail(global::AgreeApp.Logics.ApiDefinitions.Verification.MailSendRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SendVerificationEmail", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Verification.MailSendResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Verification.MailVerificationRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// VerifyEmail uses ______typeParameters0, { MailVerificationRequest, CancellationToken },
        /// and returns IApiResponse&lt;MailVerificationResponse&gt;.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Verification.MailVerificationResponse>> VerifyEmail(global::AgreeApp.Logics.ApiDefinitions.Verification.MailVerificationRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("VerifyEmail", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Verification.MailVerificationResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Verification.MailSendRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IEmailVerificationApi.SendVerificationEmail with ______typeParameters1.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Verification.MailSendResponse>> global::AgreeApp.Logics.ApiDefinitions.Verification.IEmailVerificationApi.SendVerificationEmail(global::AgreeApp.Logics.ApiDefinitions.Verification.MailSendRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("SendVerificationEmail", ______typeParameters1);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Verification.MailSendResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Verification.MailVerificationRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit VerifyEmail with ______typeParameters2.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Verification.MailVerificationResponse>> global::AgreeApp.Logics.ApiDefinitions.Verification.IEmailVerificationApi.VerifyEmail(global::AgreeApp.Logics.ApiDefinitions.Verification.MailVerificationRequest request, global::System.Threading.CancellationToken token)
        {
            var ______arguments = new object[] { request, token };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("VerifyEmail", ______typeParameters2);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Verification.MailVerificationResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client for IWorkflowApi with two operations, GetWorkflow and ApplyWorkflow, each as a public
    /// method and an explicit implementation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::AgreeApp.LogicsRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    private class AgreeAppLogicsApiDefinitionsWorkflowIWorkflowApi : global::AgreeApp.Logics.ApiDefinitions.Workflow.IWorkflowApi
    {
        public global::System.Net.Http.HttpClient Client { get; }
        readonly global::Refit.IRequestBuilder requestBuilder;

        public AgreeAppLogicsApiDefinitionsWorkflowIWorkflowApi(
            global::System.Net.Http.HttpClient client,
            global::Refit.IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }

        /// <summary>
        /// WorkflowGetRequest then CancellationToken, for GetWorkflow.
        /// </summary>
        static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowGetRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// GetWorkflow(request, ct) builds { request, ct }, runs the "GetWorkflow" function on
        /// Client and awaits IApiResponse&lt;WorkflowGetResponse&gt;.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowGetResponse>> GetWorkflow(global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowGetRequest workflowGetRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { workflowGetRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetWorkflow", ______typeParameters);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowGetResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowApplyRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// ApplyWorkflow uses ______typeParameters0 and returns
        /// IApiResponse&lt;WorkflowApplyResponse&gt;. It does not call GetWorkflow first; any
        /// workflow data it needs must already be in the WorkflowApplyRequest.
        /// </summary>
        public async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowApplyResponse>> ApplyWorkflow(global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowApplyRequest workflowApplyRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { workflowApplyRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("ApplyWorkflow", ______typeParameters0);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowApplyResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowGetRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit IWorkflowApi.GetWorkflow with ______typeParameters1.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowGetResponse>> global::AgreeApp.Logics.ApiDefinitions.Workflow.IWorkflowApi.GetWorkflow(global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowGetRequest workflowGetRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { workflowGetRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("GetWorkflow", ______typeParameters1);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowGetResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }

        static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowApplyRequest), typeof(global::System.Threading.CancellationToken) };
        /// <summary>
        /// Explicit ApplyWorkflow with ______typeParameters2, the last method of the last client
        /// class.
        /// </summary>
        async Task<Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowApplyResponse>> global::AgreeApp.Logics.ApiDefinitions.Workflow.IWorkflowApi.ApplyWorkflow(global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowApplyRequest workflowApplyRequest, global::System.Threading.CancellationToken cancellationToken)
        {
            var ______arguments = new object[] { workflowApplyRequest, cancellationToken };
            var ______func = requestBuilder.BuildRestResultFuncForMethod("ApplyWorkflow", ______typeParameters2);
            return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse<global::AgreeApp.Logics.ApiDefinitions.Workflow.WorkflowApplyResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
        }
    }
}
#pragma warning restore
