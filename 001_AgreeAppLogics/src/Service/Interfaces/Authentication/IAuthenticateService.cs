using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.Authentication;

/// <summary>
/// Every network call here takes a CancellationToken and its own request type. The
/// SkipNetworkErrors variants of RegisterDeviceToken and GetSpVersion take and return the same
/// types as the plain calls, so callers can switch between them without touching request or result
/// handling. Only DeleteDeviceToken and UserLogout let the caller choose a RetryMode, and both
/// default to RetryMode.None, whereas IRest.CallWithRetry defaults to Confirm. Pass Warning or
/// Confirm explicitly to change that. Those two calls return Response types rather than Dto types.
/// </summary>
public interface IAuthenticateService
{
    /// <summary>
    ///     This is a generic method designed to facilitate the call to the Login operation.
    /// </summary>
    /// <param name="request">A LoginRequest contains the required data for the Login operation.</param>
    /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
    /// <returns>A Task representing the asynchronous operation, with a LoginDto containing the Login operation data.</returns>
    Task<LoginDto> Login(LoginRequest request, CancellationToken token);

    /// <summary>
    ///     This is a generic method designed to facilitate the call to the RegisterDeviceToken operation.
    /// </summary>
    /// <param name="request">A RegisterDeviceTokenRequest contains the required data for the RegisterDeviceToken operation.</param>
    /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
    /// <returns>A Task representing the asynchronous operation, with a RegisterDeviceTokenDto containing the RegisterDeviceToken operation data.</returns>
    Task<RegisterDeviceTokenDto> RegisterDeviceToken(RegisterDeviceTokenRequest request, CancellationToken token);

    /// <summary>
    ///     This is a generic method designed to facilitate the call to the RegisterDeviceToken operation.
    /// </summary>
    /// <param name="request">A RegisterDeviceTokenRequest contains the required data for the RegisterDeviceToken operation.</param>
    /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
    /// <returns>A Task representing the asynchronous operation, with a RegisterDeviceTokenDto containing the RegisterDeviceToken operation data.</returns>
    Task<RegisterDeviceTokenDto> RegisterDeviceTokenSkipNetworkErrors(RegisterDeviceTokenRequest request, CancellationToken token);

    /// <summary>
    ///     This is a generic method designed to facilitate the call to the DeleteDeviceToken operation.
    /// </summary>
    /// <param name="request">A DeleteDeviceTokenRequest contains the required data for the DeleteDeviceToken operation.</param>
    /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
    /// <param name="retryMode"> The retry mode, indicating the type of retry strategy to be applied. </param>
    /// <returns>A Task representing the asynchronous operation, with a DeleteDeviceTokenReponse containing the DeleteDeviceToken operation data.</returns>
    Task<DeleteDeviceTokenReponse> DeleteDeviceToken(DeleteDeviceTokenRequest request, CancellationToken token,
        RetryMode retryMode = RetryMode.None);

    /// <summary>
    ///     This is a generic method designed to facilitate the call to the GetSpVersion operation.
    /// </summary>
    /// <param name="request">A SpVersionGetRequest contains the required data for the GetSpVersion operation.</param>
    /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
    /// <returns>A Task representing the asynchronous operation, with a SpVersionGetDto containing the GetSpVersion operation data.</returns>
    Task<SpVersionGetDto> GetSpVersion(SpVersionGetRequest request, CancellationToken token);

    /// <summary>
    ///     This is a generic method designed to facilitate the call to the GetSpVersion operation.
    /// </summary>
    /// <param name="request">A SpVersionGetRequest contains the required data for the GetSpVersion operation.</param>
    /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
    /// <returns>A Task representing the asynchronous operation, with a SpVersionGetDto containing the GetSpVersion operation data.</returns>
    Task<SpVersionGetDto> GetSpVersionSkipNetworkErrors(SpVersionGetRequest request, CancellationToken token);

    /// <summary>
    ///     This is a generic method designed to facilitate the call to the RefreshToken operation.
    /// </summary>
    /// <param name="request">A RefreshTokenRequest contains the required data for the RefreshToken operation.</param>
    /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
    /// <returns>A Task representing the asynchronous operation, with a RefreshTokenDto containing the RefreshToken operation data.</returns>
    Task<RefreshTokenDto> RefreshToken(RefreshTokenRequest request, CancellationToken token);

    /// <summary>
    ///     This is a generic method designed to facilitate the call to the UserLogout operation.
    /// </summary>
    /// <param name="request">A UserLogoutRequest contains the required data for the UserLogout operation.</param>
    /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
    /// <param name="retryMode"> The retry mode, indicating the type of retry strategy to be applied. </param>
    /// <returns>A Task representing the asynchronous operation, with a UserLogoutResponse containing the UserLogout operation data.</returns>
    Task<UserLogoutResponse> UserLogout(UserLogoutRequest request, CancellationToken token,
        RetryMode retryMode = RetryMode.None);

    /// <summary>
    /// This member is synchronous and takes no cancellation token, unlike every other member of
    /// this interface.
    /// </summary>
    bool IsLoggedIn();
}
