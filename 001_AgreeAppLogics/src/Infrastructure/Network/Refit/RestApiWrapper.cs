/*
 * Wraps Refit calls on a TApi client in retry loops that report request failures through a
 * ResponseBase whose ConnectionResult is Succeeded, Failed or Canceled, rather than letting them
 * escape. CallWithRetry picks a loop by RetryMode. CallWithConfirmation asks the user, through the
 * factory, whether to retry after failures or timeouts, while CallInSilent gives up on them at
 * once. Both send through ActionSendAsync, fill status details with PrepareResponse, and treat a
 * body Status of "21" as an expired token. Expiry starts one shared token refresh, coordinated by
 * GoodToProcess and the static RestApiWrapperHelper fields, after which the original request is
 * sent again.
 */
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Util;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Infrastructure.Network.Refit
{
	/// <summary>
	/// Each call keeps its loop state in locals. The only state shared between calls, and across
	/// every TApi, is the refresh coordination in RestApiWrapperHelper.
	/// </summary>
	public class RestApiWrapper<TApi> : IRest<TApi>
	{
		#region Constructors

		public RestApiWrapper(IRestFactory restFactory, ILogService logger, IStorageService storageService)
		{
			_restFactory = restFactory;
			_logger = logger;
			_storageService = storageService;
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// taskFunction receives a TApi client and returns the Refit call to make. It is invoked
		/// again on every retry, so repeating it must be acceptable. skipNetworkError only matters
		/// in Confirm mode, modifyResponse decides whether PrepareResponse runs on the main
		/// response, and shouldRefreshToken enables status-21 handling.
		/// </summary>
		public async Task<TResponseBase> CallWithRetry<TResponseBase>(Func<TApi, Task<global::Refit.IApiResponse<TResponseBase>>> taskFunction, CancellationToken token, RetryMode retryMode = RetryMode.Confirm, bool skipNetworkError = false, bool modifyResponse = true, bool shouldRefreshToken = true)
			where TResponseBase : ResponseBase
		{
			if (taskFunction == null) throw new ArgumentNullException(nameof(taskFunction));

			switch (retryMode)
			{
				case RetryMode.None:
					{
						using var callInSilentTask = CallInSilent(taskFunction, token, modifyResponse, shouldRefreshToken);
						return await callInSilentTask;
					}
				case RetryMode.Confirm:
					{
						using var callWithConfirmationTask = CallWithConfirmation(taskFunction, token, skipNetworkError, modifyResponse, shouldRefreshToken);
						return await callWithConfirmationTask;
					}
			}

			// Reached by any RetryMode value other than None and Confirm.
			throw new NotSupportedException($"The retry mode '{retryMode}' is not supported yet!");
		}

		/// <summary>
		/// Decides which caller runs the token refresh. It returns true and installs a new pending
		/// source when none exists or the previous one has completed, which makes the caller the
		/// refresher. It returns false while a refresh is pending, so the caller awaits
		/// RefresherTcs instead. The check and the replacement share one lock so that two callers
		/// can't both see a completed source and start two refreshes.
		/// </summary>
		private bool GoodToProcess()
		{
			lock (RestApiWrapperHelper.LockObj)
			{
				// A null source, as before the first refresh, counts as completed.
				bool result = RestApiWrapperHelper.RefresherTcs?.Task?.IsCompleted ?? true;
				if (result)
				{
					RestApiWrapperHelper.RefresherTcs = new TaskCompletionSource<RefreshTokenResponse>();
				}
				return result;
			}
		}

		/// <summary>
		/// internalPhysical starts as Succeeded, so the first pass sends without prompting.
		/// requestedUri keeps the first URI any failure supplies and is used in every later prompt.
		/// Example: a timeout sets Timeout, the while condition repeats, and the next pass calls
		/// ConfirmOnMainThreadAsync(false, uri). Declining breaks out with the Failed result
		/// already held in result.
		/// </summary>
		private async Task<TResponseBase> CallWithConfirmation<TResponseBase>(Func<TApi, Task<global::Refit.IApiResponse<TResponseBase>>> taskFunc, CancellationToken token, bool skipNetworkError, bool modifyResponse, bool shouldRefreshToken)
			where TResponseBase : ResponseBase
		{
			TResponseBase result = default(TResponseBase);
			var internalPhysical = PhysicalResultInternal.Succeeded;
			Uri requestedUri = null;
			do
			{
				try
				{
					if (internalPhysical == PhysicalResultInternal.Failed || internalPhysical == PhysicalResultInternal.Timeout)
					{
						var name = $"api: {requestedUri?.AbsolutePath}";
						_logger.Log(name, nameof(CallWithConfirmation));
						// No prompt is attempted without a URI; the failed result is returned.
						if (requestedUri is null) break;
						// skipNetworkError: a failed call is returned as is, without the network-error prompt.
						if (skipNetworkError && internalPhysical == PhysicalResultInternal.Failed) break;
						// The flag is true for a failure and false for a timeout. Declining
						// returns the last failed result, and accepting sends again, for as long
						// as the user keeps accepting.
						if (!await _restFactory.ConfirmOnMainThreadAsync(internalPhysical == PhysicalResultInternal.Failed, requestedUri)) break;
					}
					using var actionTask = ActionSendAsync<TResponseBase>(taskFunc);
					var response = await actionTask;
					// An empty body becomes a new default instance, so the steps below always have
					// an object to mark.
					result = response.Content ?? Activator.CreateInstance<TResponseBase>();
					if (result.SerializerError != null)
					{
						requestedUri = response.RequestMessage.RequestUri;
						// Rethrowing sends a deserialization error into the general catch, which
						// marks it Failed and so makes it eligible for a retry prompt.
						throw result.SerializerError;
					}

					if (modifyResponse) PrepareResponse(result, response);

					result.ConnectionResult = ConnectionResult.Succeeded;
					internalPhysical = PhysicalResultInternal.Succeeded;

					bool tokenExpired = result.Status == "21";

					if (shouldRefreshToken && tokenExpired) //shouldRefreshToken == true && tokenExpired == true
					{
						bool needRecallMainApi = false;
						// Only one caller refreshes at a time; the rest wait for its outcome.
						bool gtp = GoodToProcess();
						if (!gtp)
						{
							// Another call is already refreshing and will complete this source. A
							// successful, status-OK outcome means it has already stored the new
							// tokens, so this call only has to resend.
							var r = await RestApiWrapperHelper.RefresherTcs.Task;
							needRecallMainApi = r.ConnectionResult == ConnectionResult.Succeeded && r.IsStatusOk;
						}
						else
						{
							var refreshTokenResult = await RefreshTokenWithRetry(token);
							switch (refreshTokenResult.ConnectionResult)
							{
								case ConnectionResult.Succeeded:
									if (refreshTokenResult.IsStatusOk && refreshTokenResult.Result != null)
									{
										// The tokens are stored on RequestBase before RefresherTcs
										// is completed below, so waiters that resend use them.
										RequestBase.SetAccessToken(refreshTokenResult.Result?.AccessToken);
										RequestBase.SetExpirationDate(refreshTokenResult.Result?.ExpirationDate);
										RequestBase.SetRefreshToken(refreshTokenResult.Result?.RefreshToken);
										MemoryStorage.Instance.UserId = refreshTokenResult.Result.UserId;
										needRecallMainApi = true;
									}
									break;
								case ConnectionResult.Failed:
									break;
								case ConnectionResult.Canceled:
									break;
							}
							// Completed whatever the outcome. This releases every caller awaiting
							// the source and lets GoodToProcess start a later refresh.
							RestApiWrapperHelper.RefresherTcs.TrySetResult(refreshTokenResult);
						}
						if (needRecallMainApi)
						{
							// The throw sends the loop round again. The SessionTimeoutException
							// catch sets TokenExpired, and the while condition repeats without a
							// prompt, resending the original request with the new tokens.
							throw new SessionTimeoutException("token expired!");
						}
						else
						{
							// In a do-while, continue jumps to the condition. internalPhysical is
							// Succeeded here, so the loop ends and the status-21 response is
							// returned unchanged.
							continue;
						}
					}
					break;
				}
				catch (OperationCanceledException ex)
				{
					_logger.Log(ex.Message, nameof(CallWithConfirmation));
					result = Activator.CreateInstance<TResponseBase>();
					result.ConnectionResult = ConnectionResult.Canceled;
					// Canceled is not in the while condition, so cancellation ends the loop
					// without a prompt.
					internalPhysical = PhysicalResultInternal.Canceled;
				}
				catch (TimeoutException ex)
				{
					_logger.Log(ex.Message, nameof(CallWithConfirmation));
					_logger.LogExceptionToCrashlytics(ex);
					if (requestedUri == null) requestedUri = TryGetUriFrom(ex);
					result = Activator.CreateInstance<TResponseBase>();
					result.ConnectionResult = ConnectionResult.Failed;
					// Timeout differs from Failed only in the flag passed to the retry prompt.
					internalPhysical = PhysicalResultInternal.Timeout;
				}
				catch (HttpRequestException ex)
				{
					_logger.Log(ex.Message, nameof(CallWithConfirmation));
					_logger.LogExceptionToCrashlytics(ex);
					// The URI is read from the exception only when none was captured yet, so the
					// first known URI is kept.
					if (requestedUri == null) requestedUri = TryGetUriFrom(ex);
					result = Activator.CreateInstance<TResponseBase>();
					result.ConnectionResult = ConnectionResult.Failed;
					internalPhysical = PhysicalResultInternal.Failed;
				}
				catch (SessionTimeoutException ex)
				{
					_logger.Log(ex.Message, nameof(CallWithConfirmation));
					if (requestedUri == null) requestedUri = TryGetUriFrom(ex);
					result = Activator.CreateInstance<TResponseBase>();
					result.ConnectionResult = ConnectionResult.Failed;
					// Thrown above after a successful refresh. TokenExpired repeats the loop but
					// skips the prompt branch, which runs only for Failed and Timeout.
					internalPhysical = PhysicalResultInternal.TokenExpired;
				}
				catch (Exception ex)
				{
					_logger.Log(ex);
					_logger.LogExceptionToCrashlytics(ex);
					if (requestedUri == null) requestedUri = TryGetUriFrom(ex);
					result = Activator.CreateInstance<TResponseBase>();
					result.ConnectionResult = ConnectionResult.Failed;
					internalPhysical = PhysicalResultInternal.Failed;
				}
			} while (internalPhysical == PhysicalResultInternal.Failed
						|| internalPhysical == PhysicalResultInternal.Timeout
						|| internalPhysical == PhysicalResultInternal.TokenExpired);
			// Holds the last pass's result: a success, a declined or skipped failure, or a
			// cancellation.
			return result;
		}

		/// <summary>
		/// Runs the refresh-token request with the same prompt-on-failure loop as
		/// CallWithConfirmation, but without status-21 handling or skipNetworkError. With no UserId
		/// in MemoryStorage it sends nothing and returns a new response marked Succeeded.
		/// </summary>
		private async Task<RefreshTokenResponse> RefreshTokenWithRetry(CancellationToken token)
		{
			if (string.IsNullOrEmpty(MemoryStorage.Instance.UserId)) return new RefreshTokenResponse() { ConnectionResult = ConnectionResult.Succeeded };
			var request = new RefreshTokenRequest();
			// One auth client is built and reused on every retry.
			var authApi = _restFactory.Build<IAuthenticateApi>();
			RefreshTokenResponse result = null;
			var internalPhysical = PhysicalResultInternal.Succeeded;
			Uri requestedUri = null;
			do
			{
				try
				{
					if (internalPhysical == PhysicalResultInternal.Failed || internalPhysical == PhysicalResultInternal.Timeout)
					{
						var name = $"api: {requestedUri?.AbsolutePath}";
						_logger.Log(name, nameof(RefreshTokenWithRetry));
						if (requestedUri is null) break;
						if (!await _restFactory.ConfirmOnMainThreadAsync(internalPhysical == PhysicalResultInternal.Failed, requestedUri)) break;
					}
					var response = await authApi.RefreshToken(request, token);
					result = response.Content ?? new RefreshTokenResponse();
					if (result.SerializerError != null)
					{
						requestedUri = response.RequestMessage.RequestUri;
						throw result.SerializerError;
					}

					// Always applied here, unlike the main call, where modifyResponse decides.
					PrepareResponse(result, response);

					result.ConnectionResult = ConnectionResult.Succeeded;
					internalPhysical = PhysicalResultInternal.Succeeded;
				}
				catch (OperationCanceledException ex)
				{
					_logger.Log(ex.Message, nameof(RefreshTokenWithRetry));
					result = new RefreshTokenResponse();
					result.ConnectionResult = ConnectionResult.Canceled;
					internalPhysical = PhysicalResultInternal.Canceled;
				}
				catch (TimeoutException ex)
				{
					_logger.Log(ex.Message, nameof(RefreshTokenWithRetry));
					_logger.LogExceptionToCrashlytics(ex);
					if (requestedUri == null) requestedUri = TryGetUriFrom(ex);
					result = new RefreshTokenResponse();
					result.ConnectionResult = ConnectionResult.Failed;
					internalPhysical = PhysicalResultInternal.Timeout;
				}
				catch (HttpRequestException ex)
				{
					_logger.Log(ex.Message, nameof(RefreshTokenWithRetry));
					_logger.LogExceptionToCrashlytics(ex);
					if (requestedUri == null) requestedUri = TryGetUriFrom(ex);
					result = new RefreshTokenResponse();
					result.ConnectionResult = ConnectionResult.Failed;
					internalPhysical = PhysicalResultInternal.Failed;
				}
				catch (Exception ex)
				{
					_logger.Log(ex);
					_logger.LogExceptionToCrashlytics(ex);
					if (requestedUri == null) requestedUri = TryGetUriFrom(ex);
					result = new RefreshTokenResponse();
					result.ConnectionResult = ConnectionResult.Failed;
					internalPhysical = PhysicalResultInternal.Failed;
				}
			} while (internalPhysical == PhysicalResultInternal.Failed || internalPhysical == PhysicalResultInternal.Timeout);
			// Never null at this point: every pass assigns result in the try or in a catch before
			// the loop can end.
			return result;
		}

		/// <summary>
		/// Sends without ever prompting the user.
		/// </summary>
		private async Task<TResponseBase> CallInSilent<TResponseBase>(Func<TApi, Task<global::Refit.IApiResponse<TResponseBase>>> taskFunction, CancellationToken token, bool modifyResponse, bool shouldRefreshToken)
			where TResponseBase : ResponseBase
		{
			// In silent mode the loop repeats only on TokenExpired; failures, timeouts and
			// cancellation break out of it with a Failed or Canceled result, without asking the
			// user.
			var internalPhysical = PhysicalResultInternal.Succeeded;
			TResponseBase result;
			do
			{
				try
				{
					// Checked before every send, so a token canceled during a refresh stops the
					// resend.
					token.ThrowIfCancellationRequested();
					using var actionTask = ActionSendAsync(taskFunction);
					var response = await actionTask;
					result = response.Content ?? Activator.CreateInstance<TResponseBase>();
					if (modifyResponse) PrepareResponse(result, response);

					result.ConnectionResult = ConnectionResult.Succeeded;
					internalPhysical = PhysicalResultInternal.Succeeded;

					bool tokenExpired = result.Status == "21";

					if (shouldRefreshToken && tokenExpired) //shouldRefreshToken == true && tokenExpired == true
					{
						bool needRecallMainApi = false;
						bool gtp = GoodToProcess();
						if (!gtp)
						{
							var r = await RestApiWrapperHelper.RefresherTcs.Task;
							needRecallMainApi = r.ConnectionResult == ConnectionResult.Succeeded && r.IsStatusOk;
						}
						else
						{
							var refreshTokenResult = await RefreshTokenWithRetry(token);
							switch (refreshTokenResult.ConnectionResult)
							{
								case ConnectionResult.Succeeded:
									if (refreshTokenResult.IsStatusOk && refreshTokenResult.Result != null)
									{
										RequestBase.SetAccessToken(refreshTokenResult.Result?.AccessToken);
										RequestBase.SetExpirationDate(refreshTokenResult.Result?.ExpirationDate);
										RequestBase.SetRefreshToken(refreshTokenResult.Result?.RefreshToken);
										MemoryStorage.Instance.UserId = refreshTokenResult.Result.UserId;
										needRecallMainApi = true;
									}
									break;
								case ConnectionResult.Failed:
									break;
								case ConnectionResult.Canceled:
									break;
							}
							RestApiWrapperHelper.RefresherTcs.TrySetResult(refreshTokenResult);
						}
						if (needRecallMainApi)
						{
							throw new SessionTimeoutException("token expired!");
						}
						else
						{
							// As in CallWithConfirmation, continue reaches the while check with
							// Succeeded and ends the loop.
							continue;
						}
					}
					else
					{
						break;
					}
				}
				catch (OperationCanceledException ex)
				{
					_logger.Log(ex.Message, nameof(CallInSilent));
					result = Activator.CreateInstance<TResponseBase>();
					result.ConnectionResult = ConnectionResult.Canceled;
					break;
				}
				catch (SessionTimeoutException ex)
				{
					_logger.Log(ex.Message, nameof(CallInSilent));
					result = Activator.CreateInstance<TResponseBase>();
					result.ConnectionResult = ConnectionResult.Failed;
					// The only catch that does not break, so a successful refresh leads to another
					// send.
					internalPhysical = PhysicalResultInternal.TokenExpired;
				}
				catch (TimeoutException ex)
				{
					_logger.Log(ex.Message, nameof(CallInSilent));
					_logger.LogExceptionToCrashlytics(ex);
					result = Activator.CreateInstance<TResponseBase>();
					result.ConnectionResult = ConnectionResult.Failed;
					// Timeouts end the loop at once here. HttpRequestException falls through to
					// the general catch below and also fails without a retry.
					break;
				}
				catch (Exception ex)
				{
					_logger.Log(ex);
					_logger.LogExceptionToCrashlytics(ex);
					result = Activator.CreateInstance<TResponseBase>();
					result.ConnectionResult = ConnectionResult.Failed;
					break;
				}
			} while (internalPhysical == PhysicalResultInternal.Failed
						|| internalPhysical == PhysicalResultInternal.Timeout
						|| internalPhysical == PhysicalResultInternal.TokenExpired);
			return result;
		}

		/// <summary>
		/// Copies the HTTP status code into result and derives extra fields from it. Example: a 503
		/// with an empty reason phrase gets the factory's default server error text followed by
		/// "(503)" as its Message.
		/// </summary>
		private void PrepareResponse<TResponseBase>(TResponseBase result, global::Refit.IApiResponse<TResponseBase> apiResponse)
			where TResponseBase : ResponseBase
		{
			result.StatusCode = (int)apiResponse.StatusCode;
			switch (apiResponse.StatusCode)
			{
				case HttpStatusCode.OK:
					//nothing
					break;
				case HttpStatusCode.Redirect:
					// Only 302 copies the Location header; other 3xx codes leave RedirectUrl
					// unset.
					result.RedirectUrl = apiResponse.Headers.Location;
					break;
				case HttpStatusCode.InternalServerError:
				case HttpStatusCode.ServiceUnavailable:
				case HttpStatusCode.BadGateway:
				case HttpStatusCode.GatewayTimeout:
					string message = $"{(string.IsNullOrEmpty(apiResponse.ReasonPhrase) ? _restFactory.DefaultServerErrorMessage : apiResponse.ReasonPhrase)}({result.StatusCode:n0})";
					result.Message = message;
					break;
				default:
					// Any other 5xx code, such as 501 or 505, gets the same message format as the
					// four codes listed above.
					if (result.StatusCode >= 500 && result.StatusCode <= 599)
					{
						string msg = $"{(string.IsNullOrEmpty(apiResponse.ReasonPhrase) ? _restFactory.DefaultServerErrorMessage : apiResponse.ReasonPhrase)}({result.StatusCode:n0})";
						result.Message = msg;
					}
					break;
			}
		}
			
		/// <summary>
		/// Asks the factory for a TApi instance on each attempt and runs the caller's delegate
		/// against it. Awaiting rethrows transport exceptions, and the calling loop's catch blocks
		/// classify them.
		/// </summary>
		private async Task<global::Refit.IApiResponse<TResponseBase>> ActionSendAsync<TResponseBase>(Func<TApi, Task<global::Refit.IApiResponse<TResponseBase>>> taskFunction)
			where TResponseBase : ResponseBase
		{
			var apiInstance = _restFactory.Build<TApi>();
			using var myTask = taskFunction(apiInstance);
			using var response = await myTask;
			return response;
		}

		#endregion Methods

		#region Fields

		/// <summary>
		/// Builds the API clients, shows the retry prompt on the main thread, and supplies the
		/// default server error text and the exception-data key for URIs.
		/// </summary>
		private readonly IRestFactory _restFactory;
		private readonly ILogService _logger;
		private readonly IStorageService _storageService;

		#endregion Fields

		#region Class-Level Methods

		/// <summary>
		/// Returns the Uri stored in the exception's Data under the factory's key, or null when it
		/// is missing or not a Uri. Any exception from the lookup also yields null, so the catch
		/// blocks that call this don't throw from it.
		/// </summary>
		private Uri TryGetUriFrom(Exception exception)
		{
			try
			{
				return exception.Data[_restFactory.UriContractKey] as Uri;
			}
			catch (Exception)
			{
				return null;
			}
		}

		#endregion Class-Level Methods

		#region Class-Level Enums

		/// <summary>
		/// In the confirmation loops, Failed, Timeout and TokenExpired keep the loop running, while
		/// Canceled and Succeeded end it.
		/// </summary>
		private enum PhysicalResultInternal
		{
			Failed,
			Canceled,
			Timeout,
			Succeeded,
			TokenExpired
		}

		#endregion Class-Level Enums
	}

	/// <summary>
	/// Non-generic, so its static fields are shared by every RestApiWrapper&lt;TApi&gt; and every
	/// TApi. A refresh started for one API makes expired-token callers of all the others wait for
	/// it.
	/// </summary>
	public class RestApiWrapperHelper
	{
		#region Public Fields

		/// <summary>
		/// Guards the check-and-replace of RefresherTcs in GoodToProcess.
		/// </summary>
		public static object LockObj = new object();

		/// <summary>
		/// Null until the first refresh. GoodToProcess replaces it only under LockObj, and the
		/// caller that won the refresh completes it with its result.
		/// </summary>
		public static TaskCompletionSource<RefreshTokenResponse> RefresherTcs = null;

		#endregion Public Fields
	}
}
