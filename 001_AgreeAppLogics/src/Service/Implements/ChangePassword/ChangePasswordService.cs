/*
 * Wraps two password-recovery API calls. Each hands the request and cancellation token to
 * CallWithRetry on the injected IRest wrapper, with RetryMode.Confirm and network errors skipped,
 * then wraps the raw response in a DTO.
 */
using AgreeApp.Logics.ApiDefinitions.ChangePassword;
using AgreeApp.Logics.Service.Interfaces.ChangePassword;
using AgreeApp.Logics.Infrastructure.Network.Refit;

namespace AgreeApp.Logics.Service.Implements.ChangePassword;

/// <summary>
/// パスワード変更サービス
/// </summary>
public class ChangePasswordService : IChangePasswordService
{
	private readonly IRest<IChangePasswordApi> _changePasswordApi;

	public ChangePasswordService(IRest<IChangePasswordApi> changePasswordApi)
	{
		_changePasswordApi = changePasswordApi;
	}

	/// <summary>
	/// パスワードリセット要求
	/// </summary>
	/// <param name="request">リクエスト</param>
	/// <param name="token">トークン</param>
	/// <returns>データ</returns>
	public async Task<ForgotPassResetDto> ResetForgotPass(ForgotPassResetRequest request, CancellationToken token)
	{
		// The lambda is given the API instance by the wrapper, and its result goes unchanged into
		// the DTO constructor.
		var obj = await _changePasswordApi.CallWithRetry(f => f.ForgotPassReset(request, token), token, RetryMode.Confirm, skipNetworkError: true);
		return new ForgotPassResetDto(obj);
	}


	/// <summary>
	/// パスワード変更
	/// </summary>
	/// <param name="request">リクエスト</param>
	/// <param name="token">トークン</param>
	/// <returns>データ</returns>
	public async Task<ForgotPassChangeDto> ChangeForgottenPassword(ForgotPassChangeRequest request, CancellationToken token)
	{
		// Uses the same retry and network-error settings as ResetForgotPass, so both calls behave
		// alike when the connection fails.
		var obj = await _changePasswordApi.CallWithRetry(f => f.ForgotPassChange(request, token), token, RetryMode.Confirm, skipNetworkError: true);
		return new ForgotPassChangeDto(obj);
	}
}
