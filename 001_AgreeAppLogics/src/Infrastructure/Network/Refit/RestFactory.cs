/*
 * Builds Refit API proxies and caches them, over HttpClients shared by group: sub-context root
 * APIs, long-time APIs and all others. It also runs one shared confirmation dialog on the main
 * thread. Each failed or timed-out request registers a pending answer keyed by parallel index and
 * path. Only the first registration opens the dialog, and its answer resolves every pending entry.
 * Before each call, the handler hook PrepareToCallAsync waits until answers have been handed out,
 * cancels that request's own earlier entry and then checks internet access. Init must run before
 * ConfirmOnMainThreadAsync or DefaultServerErrorMessage is used.
 */
using System.Collections.Concurrent;
using System.Globalization;
using System.Net.Http.Headers;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.JsonConverters;
using AgreeApp.Logics.Service.Interfaces.Common;
using Newtonsoft.Json;
using Refit;

namespace AgreeApp.Logics.Infrastructure.Network.Refit;

public class RestFactory : IRestFactory
{
    private const int TimeoutInSeconds = 60;
    private const int LongTimeoutInSeconds = 60;

    /// <summary>
    /// A dotted string built from nameof parts; GetCacheKey returns it as the cache key for clients
    /// that are neither sub-context nor long-time APIs.
    /// </summary>
    private const string MainClientKey = nameof(AgreeApp) + "." + nameof(Logics) + "." + nameof(Infrastructure) + "." +
                                         nameof(Network) + "." + nameof(Refit) + "." + nameof(MainClientKey);

    /// <summary>
    /// Passed to every ExtendedNativeMessageHandler and exposed through
    /// IRestFactory.UriContractKey.
    /// </summary>
    private const string UriContractKey = nameof(AgreeApp) + "." + nameof(Logics) + "." + nameof(Infrastructure) + "." +
                                          nameof(Network) + "." + nameof(Refit) + "." + nameof(UriContractKey);

    /// <summary>
    /// Proxies keyed by the API type's FullName, so each TApi is built once per factory.
    /// </summary>
    IDictionary<string, object> _cachedApis = new Dictionary<string, object>();
    /// <summary>
    /// Keyed by GetCacheKey rather than by API type, so all API types in one group share a single
    /// HttpClient and handler.
    /// </summary>
    Dictionary<string, HttpClient> _cachedClients = new Dictionary<string, HttpClient>();
    private readonly IExtendedPageDialogService _pageDialogService;
    private readonly ILogService _logService;
    /// <summary>
    /// Non-null while a dialog is open; this gate keeps later callers from opening a second dialog.
    /// The continuation resets it to null.
    /// </summary>
    private Task<bool> _mainConfirmTask;
    /// <summary>
    /// Created by CancelPrevConfirmation when it removes the last pending entry, and completed by
    /// the dialog continuation, so a retry can wait for the dialog to close.
    /// </summary>
    private TaskCompletionSource<bool> _dismissionCompletionSource;
    /// <summary>
    /// Exists only after a dialog has been answered. It completes once SetResult has resolved all
    /// entries, and PrepareToCallAsync awaits it, so a retry cannot cancel its entry while answers
    /// are being handed out.
    /// </summary>
    private TaskCompletionSource<bool> _resultSetterCompletionSource;
    /// <summary>
    /// One pending answer per "parallelIndex.path" key; Enqueue replaces any existing entry that
    /// has the same key.
    /// </summary>
    private ConcurrentDictionary<string, TaskCompletionSource<bool>> _attachedConfirmingTask = new ConcurrentDictionary<string, TaskCompletionSource<bool>>();
    private string _globalizedErrorMessage;
    private string _globalizedTimeoutMessage;
    private string _globalizedAccept;
    private string _globalizedCancel;
    private string _globalizedServerErrorMsg;

    public RestFactory(ILogService logService, IExtendedPageDialogService pageDialogService)
    {
        _logService = logService;
        _pageDialogService = pageDialogService;
    }

    /// <summary>
    /// On a miss, reuses or creates the group's HttpClient, wraps it in a Refit proxy and stores
    /// the proxy under the type name.
    /// </summary>
    public TApi Build<TApi>()
    {
        var key = typeof(TApi).FullName;
        if (_cachedApis.ContainsKey(key))
            return (TApi)_cachedApis[key];

        var client = GetOrCreateClient<TApi>();
        var api = BuildInternal<TApi>(client);
        _cachedApis.Add(key, api);

        return api;
    }

    /// <summary>
    /// Returns a task for this request's answer. While a dialog is already open, the request just
    /// joins the queue and gets that dialog's answer. wasFailed chooses between the error and
    /// timeout text, and it takes effect only for the call that opens the dialog.
    /// </summary>
    public Task<bool> ConfirmOnMainThreadAsync(bool wasFailed, Uri requestedUri)
    {
        EnsureInitialized();
        var taskCompletionSource = Enqueue(requestedUri);
        if (_mainConfirmTask == null)
        {
            _mainConfirmTask = MainThread.InvokeOnMainThreadAsync(() => _pageDialogService.DisplayAlertAsync("",
                wasFailed ? _globalizedErrorMessage :
                _globalizedTimeoutMessage, _globalizedAccept, _globalizedCancel));

            // Runs when the dialog task ends. Both branches clear _mainConfirmTask first, so the
            // next failure can open a new dialog.
            _mainConfirmTask.ContinueWith(t =>
            {
                // On cancellation no answer is handed out: pending entries stay unresolved, and
                // only waiters on dismissal are released.
                if (t.IsCanceled)
                {
                    _mainConfirmTask.Dispose();
                    _mainConfirmTask = null;
                    _dismissionCompletionSource?.TrySetResult(true);
                    return;
                }

                // Created before SetResult so that a retry arriving now waits until every pending
                // entry has its answer.
                _resultSetterCompletionSource = new TaskCompletionSource<bool>();
                var result = t.Result;
                _mainConfirmTask.Dispose();
                _mainConfirmTask = null;
                SetResult(result);
                _resultSetterCompletionSource.SetResult(true);
                _dismissionCompletionSource?.TrySetResult(true);
            });
        }

        return taskCompletionSource.Task;
    }

    /// <summary>
    /// Completes every pending entry with the same answer and then empties the map. Entries added
    /// later wait for the next dialog.
    /// </summary>
    private void SetResult(bool answer)
    {
        foreach (var item in _attachedConfirmingTask)
        {
            item.Value.TrySetResult(answer);
            item.Value.Task.Dispose();
        }

        _attachedConfirmingTask.Clear();
    }

    /// <summary>
    /// Called by the handler before each request. When retries are handled, it waits for answers to
    /// be handed out and then drops this URI's own pending entry. Only after that does it throw
    /// HttpRequestException for any NetworkAccess value other than Internet.
    /// </summary>
    private async Task PrepareToCallAsync(Uri requestedUri, bool shouldHandlingRetry)
    {
        if (shouldHandlingRetry)
        {
            await (_resultSetterCompletionSource?.Task ?? Task.CompletedTask);
            await CancelPrevConfirmation(requestedUri);
        }

        if (GetNetworkState() != NetworkAccess.Internet)
        {
            throw new HttpRequestException("Your device can not access the internet");
        }
    }

    /// <summary>
    /// Cancels this request's earlier pending answer; if it was the last one, waits until the
    /// dialog is dismissed.
    /// </summary>
    async Task CancelPrevConfirmation(Uri requestedUri)
    {
        var queued = Dequeued(requestedUri);
        if (queued != null)
        {
            // The earlier ConfirmOnMainThreadAsync task for this same key ends as canceled rather
            // than with an answer.
            queued.SetCanceled();
            // This is checked after the removal, so it is false only when this request held the
            // last pending entry.
            var anyToConfirm = _attachedConfirmingTask.Any();
            if (!anyToConfirm)
            {
                // Completed by the continuation in ConfirmOnMainThreadAsync, so this await lasts
                // until the dialog ends.
                _dismissionCompletionSource = new TaskCompletionSource<bool>();
                await _dismissionCompletionSource.Task;
            }
        }
    }

    /// <summary>
    /// Stores the localized dialog texts; EnsureInitialized checks four of them, and
    /// DefaultServerErrorMessage checks the fifth.
    /// </summary>
    public void Init(string errorMessage, string timeoutMessage, string acceptButton, string cancelButton, string defaulServerErrorMsg)
    {
        _globalizedErrorMessage = errorMessage;
        _globalizedAccept = acceptButton;
        _globalizedCancel = cancelButton;
        _globalizedTimeoutMessage = timeoutMessage;
        _globalizedServerErrorMsg = defaulServerErrorMsg;
    }

    /// <summary>
    /// Reads the current NetworkAccess from MAUI Connectivity on every call; no value is cached.
    /// </summary>
    NetworkAccess GetNetworkState()
    {
        return Connectivity.NetworkAccess;
    }

    /// <summary>
    /// The wire settings of every API.
    /// </summary>
    public static JsonSerializerSettings CreateJsonSettings()
    {
        // Dates stay as raw strings when read. Null members are left out when writing, DateTime
        // values are written as yyyy/MM/dd, and the culture is invariant.
        return new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None,
            NullValueHandling = NullValueHandling.Ignore,
            DateFormatString = "yyyy/MM/dd",
            Culture = CultureInfo.InvariantCulture,
            Converters = new List<JsonConverter>()
            {
                new BooleanNullableConverter(),
                new IncludingTotalcountNullableConverter(),
                new DocumentTypeNullableConverter(),
                new DocumentStateNullableConverter(),
                new OperationTypeNullableConverter(),
                new SignedStatusNullableConverter(),
                new ChangeSignerPermissionNullableConverter(),
                new DownloadTypeNullableConverter(),
                new OperationDocumentAllTypeNullableConverter(),
                new IsSendMailSignerChangeNullableConverter(),
                new SignImageTypeNullableConverter(),
                new CreatedAtFromNullableConverter(),
                new CreatedAtFromUnitNullableConverter(),
                new SignedFieldRequriedNullableConverter(),
                new VerificationUseTypeNullableConverter(),
                new IsCertificationNullableConverter(),
                new UserRoleNullableConverter(),
                new SignatureIncludingDataConverter(),
                new IsAuthEmailNullableConverter(),
                new IsAutoLinkDocumentNullableConverter(),
                new IsExpirationNullableConverter(),
                new IsPaymentNullableConverter(),
                new IsInvisibledSignatureNullableConverter(),
                new IsConfirmDocumentNullableConverter(),
                new IsMultiSignPositionDocumentNullableConverter(),
                new IsNewVersionRequiredNullableConverter(),
                new IsSyncedDocumentNullableConverter(),
                new WorkflowApplyStatusNullableConverter(),
                new EnvelopeSignImageTypeNullableConverter(),
                new EnvelopeSignerStatusNullableConverter(),
                new SearchTypeNullableConverter(),
                new SignTypeNullableConverter(),
                new IsSpEnvelopeSignNullableConverter(),
                new IsCompilationNullableConverter(),
                new RequestTemplateIsChangeableNullableConverter(),
                new SmartPhoneAvailabilityNullableConverter(),
                new TemplateFillTypeConverter(),
                new TemplateSignTypeConverter(),
                new SignerTypeTemplateNullableConverter(),
                new IsOrSignTemplateNullableConverter(),
                new IsSignerChangeTemplateNullableConverter(),
                new EnvelopeSignInfoFieldTypeNullableConverter(),
                new TemplateIsAttachedFileNullableConverter(),
                new TemplateIsSendMailNullableConverter(),
                new ReceiverDocumentSendingSettingNullableConverter(),
                new TemplateDocumentActionIsSignNullableConverter(),
                new TemplateDocumentActionIsShowNullableConverter(),
                new UseTemplateNullableConverter(),
                new AuthPinCodeResultNullableConverter(),
                new DocumentFlowStatusNullableConverter(),
                new EnvelopeFlowStatusNullableConverter(),
                new SignerReportIsSignNullableConverter(),
                new EnvelopeCommentSearchTypeNullableConverter(),
                new EnvelopeSearchStatusNullableConverter(),
                new IsTsPdfDownloadNullableConverter(),
                new IsAutoLoginNullableConverter(),
                new IsDriverLicenseCheckUseNullableConverter(),
                new PlatformTypeNullableConverter(),
                new IsSignReasonCheckUseNullableConverter(),
                new IsDriverLicenseCheckLimitOverNullableConverter(),
                new IsDriverLicenseCheckedNullableConverter(),
                new PasswordExpiredNullableConverter(),
                new IsInpersonSignatureNullableConverter(),
                new IsDocumentStorageCheckUseNullableConverter(),
                new IsAllowNotStoreDocumentCheckUseNullableConverter(),
                new FolderStateNullableConverter(),
                new InPersonSkipSignerAddressNullableConverter(),
                new InPersonRestrictHandwriteNullableConverter(),
                new UseUploadAttachmentNullableConverter(),
                new IsSendMailNullableConverter(),
                new UploadAttachmentRequiredConverter(),
                new IsSmsAccessCodeUseNullableConverter(),
                new IsDeletableAccountNullableConverter(),
                new IsTwoFactorAuthNullableConverter(),
                new IsSetUpSignDateNullableConverter(),
                new DateFormatTypeNullableConverter(),
                new IsManagedNullableConverter(),
                new InPersonKeepLoginNullableConverter(),
                new DownloadCodeTypeNullableConverter(),
                new AccessCodeTypeNullableConverter(),
                new ContractStateNullableConverter(),
                new IsWorkflowSettingNullableConverter(),
                new IsSignerNullableConverter(),
            }
        };
    }

    /// <summary>
    /// Each proxy gets its own fresh settings, wrapped in SafeJsonContentSerializer so that
    /// body-parse failures return a fallback object instead of throwing.
    /// </summary>
    TApi BuildInternal<TApi>(HttpClient client)
    {
        var settings = CreateJsonSettings();

        var settingForRefit = new RefitSettings
        {
            ContentSerializer = new SafeJsonContentSerializer(settings)
        };

        return RestService.For<TApi>(client, settingForRefit);
    }

    string IRestFactory.UriContractKey => UriContractKey;

    /// <summary>
    /// Throws ArgumentException until Init has supplied the server error message.
    /// </summary>
    string IRestFactory.DefaultServerErrorMessage => _globalizedServerErrorMsg
                                                     ?? throw new ArgumentException(
                                                         "You MUST call IRestFactory.Init(...) before use");

    /// <summary>
    /// The first API type in a group decides the group's handler and timeout. For example, a type
    /// implementing both ISubContextRootServerApi and ILongTimeApi that comes first gives the
    /// sub-context client a long timeout.
    /// </summary>
    HttpClient GetOrCreateClient<TApi>()
    {
        var client = GetClientFromCache<TApi>();
        if (client != null)
        {
            return client;
        }

        // Captured by the hook lambda below and also set on the handler.
        var shouldHandlingRetry = ShouldHandlingRetry<TApi>();
        // AllowAutoRedirect is false, so redirect responses are returned as they are instead of
        // being followed.
        var handler =
            new ExtendedNativeMessageHandler(UriContractKey, _logService,
                (uri, _) => PrepareToCallAsync(uri, shouldHandlingRetry))
            {
                AllowAutoRedirect = false,
                ShouldHandlingRetry = shouldHandlingRetry,
                Timeout = GetTimeout<TApi>()
            };
        // The client timeout copies the handler's Timeout, so both use the same limit.
        client = new HttpClient(handler)
        {
            BaseAddress = new Uri(GetUrl<TApi>()),
            Timeout = handler.Timeout.Value,
        };

        CacheClient<TApi>(client);
        return client;
    }

    private TimeSpan GetTimeout<TApi>()
    {
        // ILongTimeApi types use LongTimeoutInSeconds and others use TimeoutInSeconds; with both
        // at 60, either yields 60 seconds.
        return TimeSpan.FromSeconds(IsAssignableFrom<TApi, ILongTimeApi>() ? LongTimeoutInSeconds : TimeoutInSeconds);
    }

    private bool IsAssignableFrom<T, TBase>()
    {
        var type = typeof(T);
        // True when T equals TBase, derives from it or implements it.
        return typeof(TBase).IsAssignableFrom(type);
    }

    private bool ShouldHandlingRetry<TApi>()
    {
        // Returns true for every TApi, so every client runs the retry path in PrepareToCallAsync.
        return true;
    }

    /// <summary>
    /// The server root; the AGREE_API_ROOT environment variable replaces it when set.
    /// </summary>
    private static readonly string ApiRoot = Environment.GetEnvironmentVariable("AGREE_API_ROOT") ?? "https://sp.contracts.example/agree-api";

    /// <summary>
    /// Sub-context APIs get the /v1/api root without a trailing slash; all others get /v0/api/ with
    /// one.
    /// </summary>
    private string GetUrl<TApi>()
    {
        if (IsAssignableFrom<TApi, ISubContextRootServerApi>())
        {
            return ApiRoot + "/v1/api";
        }

        else
        {
            return ApiRoot + "/v0/api/";
        }
    }

    private void CacheClient<TApi>(HttpClient client)
    {
        var key = GetCacheKey<TApi>();
        _cachedClients.Add(key, client);
    }

    HttpClient GetClientFromCache<TApi>()
    {
        var key = GetCacheKey<TApi>();
        _cachedClients.TryGetValue(key, out var client);
        return client;
    }

    /// <summary>
    /// Checked in this order, so a type implementing both marker interfaces lands in the
    /// sub-context group.
    /// </summary>
    string GetCacheKey<TApi>()
    {
        if (IsAssignableFrom<TApi, ISubContextRootServerApi>())
            return typeof(ISubContextRootServerApi).FullName;

        if (IsAssignableFrom<TApi, ILongTimeApi>())
            return typeof(ILongTimeApi).FullName;

        return MainClientKey;
    }

    TaskCompletionSource<bool> Enqueue(Uri requestedUri)
    {
        // The key joins the parallel index and the path, for example index 2 and path /v0/api/docs
        // give "2./v0/api/docs". The query string is left out of the key, so only differing
        // indices or paths make separate entries.
        var parallelIndex = UriHelper.GetParallelIndexFromQueryString(requestedUri);
        var key = parallelIndex + "." + requestedUri.AbsolutePath;
        var newTcs = new TaskCompletionSource<bool>();
        // A repeat for the same key replaces the stored source with the new one, so only the
        // newest caller stays registered.
        _attachedConfirmingTask.AddOrUpdate(key, newTcs, (key, oldTcs) => newTcs);
        _logService.Log($"count: {_attachedConfirmingTask.Count}", "Enqueue");
        return newTcs;
    }

    /// <summary>
    /// Returns null when no entry exists for the key, and logs only when an entry was actually
    /// removed.
    /// </summary>
    TaskCompletionSource<bool> Dequeued(Uri requestedUri)
    {
        var parallelIndex = UriHelper.GetParallelIndexFromQueryString(requestedUri);
        var key = parallelIndex + "." + requestedUri.AbsolutePath;
        _attachedConfirmingTask.TryRemove(key, out var tcs);
        if (tcs != null)
        {
            _logService.Log($"count: {_attachedConfirmingTask.Count}", "Dequeued");
        }

        return tcs;
    }

    /// <summary>
    /// Throws if any of the four dialog texts is null or empty; the server error message is not
    /// checked here.
    /// </summary>
    private void EnsureInitialized()
    {
        if (string.IsNullOrEmpty(_globalizedAccept) || string.IsNullOrEmpty(_globalizedErrorMessage) || string.IsNullOrEmpty(_globalizedTimeoutMessage) || string.IsNullOrEmpty(_globalizedCancel))
            throw new ArgumentException("You MUST call IRestFactory.Init(...) before use");
    }
}
