using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Service.Interfaces.Authentication;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Util;

namespace AgreeApp.Logics.Service.Implements.Authentication;

/// <summary>
/// 認証サービス
/// </summary>
public class AuthenticateService : IAuthenticateService
{
	private readonly IRest<IAuthenticateApi> _authenticateApi;

	public AuthenticateService(IRest<IAuthenticateApi> authenticateApi)
	{
		_authenticateApi = authenticateApi;
	}

	/// <summary>
	/// アピア端末情報をDBに通知
	/// </summary>
	/// <param name="request">リクエスト</param>
	/// <param name="token">キャンセルトークン</param>
	/// <returns>データ</returns>
	public async Task<RegisterDeviceTokenDto> RegisterDeviceToken(RegisterDeviceTokenRequest request, CancellationToken token)
	{
		// Foreground registration: asks before retrying and skips network errors.
		var obj = await _authenticateApi.CallWithRetry(f => f.RegisterDeviceToken(request, token), token, RetryMode.Confirm, skipNetworkError: true);
		return new RegisterDeviceTokenDto(obj);
	}

	/// <summary>
	/// アピア端末情報をDBに通知（ネットワークロードなし）
	/// </summary>
	/// <param name="request">リクエスト</param>
	/// <param name="token">キャンセルトークン</param>
	/// <returns>データ</returns>
	public async Task<RegisterDeviceTokenDto> RegisterDeviceTokenSkipNetworkErrors(RegisterDeviceTokenRequest request, CancellationToken token)
	{
		// RetryMode.None makes a single attempt, for callers that must not show retry prompts.
		var obj = await _authenticateApi.CallWithRetry(f => f.RegisterDeviceToken(request, token), token, RetryMode.None, skipNetworkError: true);
		return new RegisterDeviceTokenDto(obj);
	}

	/// <summary>
	/// ログイン
	/// </summary>
	/// <param name="request">リクエスト</param>
	/// <param name="token">キャンセルトークン</param>
	/// <returns>データ</returns>
	public async Task<LoginDto> Login(LoginRequest request, CancellationToken token)
	{
		// Login passes skipNetworkError false so network failures reach the caller, unlike
		// device-token calls.
		var obj = await _authenticateApi.CallWithRetry(f => f.Login(request, token), token, RetryMode.Confirm, skipNetworkError: false);
		// The login id of the session, read by LogService and the app.
		if (obj.IsStatusOk)
			RequestBase.CurrentLoginId = request.Email;
		return new LoginDto(obj);
	}

	/// <summary>
	/// 端末情報をDBから削除
	/// </summary>
	/// <param name="request">リクエスト</param>
	/// <param name="token">キャンセルトークン</param>
	/// <param name="retryMode">再接続モード<br/>
	/// BackGroundServiceからは、RetryMode.None</param>
	/// <returns>データ</returns>
	public async Task<DeleteDeviceTokenReponse> DeleteDeviceToken(DeleteDeviceTokenRequest request, CancellationToken token, RetryMode retryMode = RetryMode.None)
	{
		// The API result is discarded; callers always receive an empty response object.
		var obj = await _authenticateApi.CallWithRetry(f => f.DeleteDeviceToken(request, token), token, retryMode, skipNetworkError: true);
		return new DeleteDeviceTokenReponse();
	}

	/// <summary>
	/// SPバージョンチェック
	/// </summary>
	/// <param name="request">リクエスト</param>
	/// <param name="token">キャンセルトークン</param>
	/// <returns>データ</returns>
	public async Task<SpVersionGetDto> GetSpVersion(SpVersionGetRequest request, CancellationToken token)
	{
		var obj = await _authenticateApi.CallWithRetry(f => f.SpVersionGet(request, token), token, RetryMode.Confirm, skipNetworkError: true);
		return new SpVersionGetDto(obj);
	}

	/// <summary>
	/// SPバージョンチェック（SkipNetworkError）
	/// </summary>
	/// <param name="request">リクエスト</param>
	/// <param name="token">キャンセルトークン</param>
	/// <returns>データ</returns>
	public async Task<SpVersionGetDto> GetSpVersionSkipNetworkErrors(SpVersionGetRequest request, CancellationToken token)
	{
		// Single attempt with network errors skipped, for silent version checks.
		var obj = await _authenticateApi.CallWithRetry(f => f.SpVersionGet(request, token), token, RetryMode.None, skipNetworkError: true);
		return new SpVersionGetDto(obj);
	}

	/// <summary>
	/// リフレッシュトークン
	/// </summary>
	/// <param name="request">リクエスト</param>
	/// <param name="token">キャンセルトークン</param>
	/// <returns>データ</returns>
	public async Task<RefreshTokenDto> RefreshToken(RefreshTokenRequest request, CancellationToken token)
	{
		// Like Login, network errors are not skipped when renewing the session.
		var obj = await _authenticateApi.CallWithRetry(f => f.RefreshToken(request, token), token, RetryMode.Confirm, skipNetworkError: false);
		return new RefreshTokenDto(obj);
	}

	/// <summary>
	/// ユーザーログアウト
	/// </summary>
	/// <param name="request">リクエスト</param>
	/// <param name="token">キャンセルトークン</param>
	/// <param name="retryMode">再接続モード<br/>
	/// BackGroundServiceからは、RetryMode.None</param>
	/// <returns>データ</returns>
	public async Task<UserLogoutResponse> UserLogout(UserLogoutRequest request, CancellationToken token, RetryMode retryMode = RetryMode.None)
	{
		// Returns the API response as is, without wrapping it in a DTO.
		var obj = await _authenticateApi.CallWithRetry(f => f.UserLogout(request, token), token, retryMode, skipNetworkError: true);
		return obj;
	}

	/// <summary>
	/// ログイン中かどうか
	/// </summary>
	/// <returns>ログイン中かどうか</returns>
	public bool IsLoggedIn()
	{
		// Reads the in-memory flag only; no server call is made.
		return MemoryStorage.Instance.IsLoggedIn;
	}
}
