using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Profile
{
    public class UserAuthPinCodeDto : DtoBase
    {
        /// <summary>
        /// The PIN code reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public UserAuthPinCodeDto(UserAuthPinCodeResponse response) : base(response)
        {
            Result = response?.Result?.Result;
        }

        public Enums.AuthPinCodeResult? Result { get; set; }
    }
}
