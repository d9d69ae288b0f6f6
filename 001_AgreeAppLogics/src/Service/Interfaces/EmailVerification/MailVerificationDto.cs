using AgreeApp.Logics.ApiDefinitions.Verification;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.EmailVerification
{
    public class MailVerificationDto : DtoBase
    {
        /// <summary>
        /// The mail verification reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public MailVerificationDto(MailVerificationResponse response) : base(response)
        {
        }
    }
}
