using AgreeApp.Logics.ApiDefinitions.ChangePassword;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.ChangePassword
{
    public class ForgotPassResetDto : DtoBase
    {
        /// <summary>
        /// The password reset reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public ForgotPassResetDto(ForgotPassResetResponse response) : base(response)
        {
        }
    }
}
