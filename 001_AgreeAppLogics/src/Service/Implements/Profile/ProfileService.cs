/*
 * Thin service over the user REST API. Each method sends one request through
 * IRest<IUserApi>.CallWithRetry in RetryMode.Confirm and wraps the raw response in its matching
 * DTO. Status and error handling are left to that retry call and the DTO constructors.
 */
using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Profile;

namespace AgreeApp.Logics.Service.Implements.Profile;

public class ProfileService : IProfileService
{
    private readonly IRest<IUserApi> _profileApi;

    public ProfileService(IRest<IUserApi> profileApi)
    {
        _profileApi = profileApi;
    }

    public async Task<UserAuthPinCodeDto> AuthPinCode(UserAuthPinCodeRequest request, CancellationToken token)
    {
        // The call is passed as a lambda rather than invoked here, so CallWithRetry decides when
        // and how often it runs. The same token goes to both the request and the retry call.
        var response = await _profileApi.CallWithRetry(
            api => api.UserAuthPinCode(request, token), token, RetryMode.Confirm);

        return new UserAuthPinCodeDto(response);
    }
    
    public async Task<UserDeleteDto> DeleteUser(UserDeleteRequest request, CancellationToken token)
    {
        var response = await _profileApi.CallWithRetry(
            api => api.UserDelete(request, token), token, RetryMode.Confirm);

        return new UserDeleteDto(response);
    }
    
    public async Task<AccountDeleteDto> DeleteAccount(AccountDeleteRequest request, CancellationToken token)
    {
        var response = await _profileApi.CallWithRetry(
            api => api.AccountDelete(request, token), token, RetryMode.Confirm);

        return new AccountDeleteDto(response);
    }

    /// <summary>
    /// It sends a UserSearchRequest, so the users returned depend on the criteria set in that
    /// request.
    /// </summary>
    public async Task<UserSearchDto> GetAllUsers(UserSearchRequest request, CancellationToken token)
    {
        var response = await _profileApi.CallWithRetry(
            api => api.GetAllUsers(request, token), token, RetryMode.Confirm);

        return new UserSearchDto(response);
    }

    public async Task<UserUpdateDto> UpdateUser(UserUpdateRequest request, CancellationToken token)
    {
        var response = await _profileApi.CallWithRetry(
            api => api.UserUpdate(request, token), token, RetryMode.Confirm);

        return new UserUpdateDto(response);
    }
}
