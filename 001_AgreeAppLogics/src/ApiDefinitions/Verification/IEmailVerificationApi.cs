/*
 * Two Refit POSTs under /sp/authmail: one sends a verification mail and the other completes
 * verification. Both return their results as IApiResponse.
 */
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.Verification;

public interface IEmailVerificationApi
{
    [Post("/sp/authmail/send")]
    Task<IApiResponse<MailSendResponse>> SendVerificationEmail([Body] MailSendRequest request, CancellationToken token);

    [Post("/sp/authmail/complete")]
    Task<IApiResponse<MailVerificationResponse>> VerifyEmail([Body] MailVerificationRequest request, CancellationToken token);
}
