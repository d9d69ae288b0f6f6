using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Profile
{
    public class UserUpdateDto : DtoBase
    {
        /// <summary>
        /// The user update reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public UserUpdateDto(UserUpdateResponse response) : base(response)
        {
        }
    }
}
