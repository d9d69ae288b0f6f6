/*
 * Sends a verification email and checks a verification request, each time handing the API call to
 * a shared REST wrapper and turning the raw response into a result object. Both methods give the
 * caller's cancellation token to the API call and to the wrapper.
 */
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Verification;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.EmailVerification;

namespace AgreeApp.Logics.Service.Implements.EmailVerification
{
    public class EmailVerificationService : IEmailVerificationService
    {
        private readonly IRest<IEmailVerificationApi> _emailVerificationApi;

        public EmailVerificationService(IRest<IEmailVerificationApi> emailVerificationApi) => _emailVerificationApi = emailVerificationApi;

        public async Task<MailSendDto> SendMail(MailSendRequest request, CancellationToken token)
        {
            var response = await _emailVerificationApi.CallWithRetry(api =>
                    api.SendVerificationEmail(request, token),
                token,
                RetryMode.Confirm, true);

            return new MailSendDto(response);
        }

        public async Task<MailVerificationDto> VerifyEmail(MailVerificationRequest request, CancellationToken token)
        {
            // Unlike SendMail, this passes false as the last wrapper argument. The Confirm retry
            // mode and the token handling are the same.
            var response = await _emailVerificationApi.CallWithRetry(api => 
                    api.VerifyEmail(request, token), 
                token,
                RetryMode.Confirm, false);

            return new MailVerificationDto(response);
        }
    }
}
