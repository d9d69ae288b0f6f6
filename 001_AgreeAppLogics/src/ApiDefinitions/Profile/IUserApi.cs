/*
 * Refit interface for user and account endpoints: search, profile update, PIN check and two
 * separate deletions. Each posts its request as JSON.
 */
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.Profile;

public interface IUserApi
{
    [Post("/sp/user/search")]
    Task<IApiResponse<UserSearchResponse>> GetAllUsers([Body] UserSearchRequest userSearchRequest, CancellationToken token);

    [Post("/sp/user/update2")]
    Task<IApiResponse<UserUpdateResponse>> UserUpdate([Body] UserUpdateRequest userUpdateRequest, CancellationToken token);

    /// <summary>
    /// The reply's Result.Result is a nullable AuthPinCodeResult: Valid is 1, Invalid is 0, and
    /// null means the key was missing.
    /// </summary>
    [Post("/sp/user/authPinCode")]
    Task<IApiResponse<UserAuthPinCodeResponse>> UserAuthPinCode([Body] UserAuthPinCodeRequest userAuthPinCodeRequest, CancellationToken token);

    [Post("/sp/user/delete")]
    Task<IApiResponse<UserDeleteResponse>> UserDelete([Body] UserDeleteRequest userDeleteRequest, CancellationToken token);

    [Post("/sp/account/delete")]
    Task<IApiResponse<AccountDeleteResponse>> AccountDelete([Body] AccountDeleteRequest accountDeleteRequest, CancellationToken token);
}
