/*
 * Refit interface for the authentication endpoints. Each method becomes an HTTP POST to the path
 * on its attribute, with the request object serialized as the JSON body. Each returns
 * IApiResponse, so an error status comes back in the result instead of being thrown. The token
 * cancels the call.
 */
using Refit;
using System.Threading.Tasks;
using System.Threading;

namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public interface IAuthenticateApi
{
    [Post("/sp/user/login")]
    Task<IApiResponse<LoginReponse>> Login([Body] LoginRequest request, CancellationToken token);

    [Post("/sp/device/register")]
    Task<IApiResponse<RegisterDeviceTokenReponse>> RegisterDeviceToken([Body] RegisterDeviceTokenRequest request, CancellationToken token);

    [Post("/sp/device/delete")]
    Task<IApiResponse<DeleteDeviceTokenReponse>> DeleteDeviceToken([Body] DeleteDeviceTokenRequest request, CancellationToken token);

    [Post("/sp/version/get")]
    Task<IApiResponse<SpVersionGetResponse>> SpVersionGet([Body] SpVersionGetRequest request, CancellationToken token);

    /// <summary>
    /// RefreshTokenRequest sends the stored refresh token and leaves out the access token.
    /// </summary>
    [Post("/sp/user/refreshToken")]
    Task<IApiResponse<RefreshTokenResponse>> RefreshToken([Body] RefreshTokenRequest request, CancellationToken token);

    [Post("/sp/user/logout")]
    Task<IApiResponse<UserLogoutResponse>> UserLogout([Body] UserLogoutRequest request, CancellationToken token);
}
