using AgreeApp.Logics.ApiDefinitions.Verification;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.EmailVerification
{
    public class MailSendDto : DtoBase
    {
        /// <summary>
        /// The mail send reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public MailSendDto(MailSendResponse response) : base(response)
        {
        }
    }
}
