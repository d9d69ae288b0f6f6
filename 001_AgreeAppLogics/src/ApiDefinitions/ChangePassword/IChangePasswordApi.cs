/*
 * Refit interface for the two password endpoints. Both post their request as the JSON body and
 * return IApiResponse, so error statuses are read from the result rather than caught.
 */
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.ChangePassword;

public interface IChangePasswordApi
{
    [Post("/sp/password/reset")]
    Task<IApiResponse<ForgotPassResetResponse>> ForgotPassReset([Body] ForgotPassResetRequest request, CancellationToken token);

    [Post("/sp/password/change")]
    Task<IApiResponse<ForgotPassChangeResponse>> ForgotPassChange([Body] ForgotPassChangeRequest request, CancellationToken token);
}
