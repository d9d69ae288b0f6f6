using AgreeApp.Logics.ApiDefinitions.ChangePassword;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.ChangePassword
{
    /// <summary>
    /// ResetForgotPass uses the ForgotPassReset request and Dto, and ChangeForgottenPassword uses
    /// the ForgotPassChange ones, so the method names differ from the operation names in their
    /// summaries. Neither method takes a RetryMode, unlike DeleteDeviceToken and UserLogout.
    /// </summary>
    public interface IChangePasswordService
    {
        /// <summary>
        ///     This is a generic method designed to facilitate the call to the ForgotPassReset operation.
        /// </summary>
        /// <param name="request">A ForgotPassResetRequest contains the required data for the ForgotPassReset operation.</param>
        /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a ForgotPassResetDto containing the ForgotPassReset operation data.</returns>
        Task<ForgotPassResetDto> ResetForgotPass(ForgotPassResetRequest request, CancellationToken token);

        /// <summary>
        ///     This is a generic method designed to facilitate the call to the ForgotPassword operation.
        /// </summary>
        /// <param name="request">A ForgotPassChangeRequest contains the required data for the ForgotPassword operation.</param>
        /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a ForgotPassChangeDto containing the ForgotPassword operation data.</returns>
        Task<ForgotPassChangeDto> ChangeForgottenPassword(ForgotPassChangeRequest request, CancellationToken token);
    }
}
