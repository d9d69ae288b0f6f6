using AgreeApp.Logics.ApiDefinitions.ChangePassword;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.ChangePassword
{
    public class ForgotPassResetDto : DtoBase
    {
        /// <summary>
        /// Passes on the reply's result, the token that /sp/password/change takes.
        /// </summary>
        public ForgotPassResetDto(ForgotPassResetResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public ForgotPassResetResult Result { get; set; }
    }
}
