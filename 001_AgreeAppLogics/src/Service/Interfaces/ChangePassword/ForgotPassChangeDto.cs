using AgreeApp.Logics.ApiDefinitions.ChangePassword;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.ChangePassword
{
    public class ForgotPassChangeDto : DtoBase
    {
        /// <summary>
        /// The password change reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public ForgotPassChangeDto(ForgotPassChangeResponse response) : base(response)
        {
        }
    }
}
