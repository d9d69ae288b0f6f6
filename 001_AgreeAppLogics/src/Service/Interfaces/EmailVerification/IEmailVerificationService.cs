using AgreeApp.Logics.ApiDefinitions.Verification;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.EmailVerification
{
    /// <summary>
    /// Sending and verifying use separate request and Dto types, and neither call takes a RetryMode
    /// or a ParallelInfo.
    /// </summary>
    public interface IEmailVerificationService
    {
        /// <summary>
        /// This is a generic method designed to facilitate the call to the SendVerifyEmail operation.
        /// </summary>
        /// <param name="request">A MailSendRequest contains the required data for the SendVerifyEmail operation.</param>
        /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a MailSendDto containing the SendVerifyEmail operation data.</returns>
        Task<MailSendDto> SendMail(MailSendRequest request, CancellationToken token);

        /// <summary>
        /// This is a generic method designed to facilitate the call to the VerifyEmail operation.
        /// </summary>
        /// <param name="request">A MailVerificationRequest contains the required data for the VerifyEmail operation.</param>
        /// <param name="token">A cancellation token used to cancel the operation if necessary.</param>
        /// <returns>A Task representing the asynchronous operation, with a MailVerificationDto containing the VerifyEmail operation data.</returns>
        Task<MailVerificationDto> VerifyEmail(MailVerificationRequest request, CancellationToken token);
    }
}
