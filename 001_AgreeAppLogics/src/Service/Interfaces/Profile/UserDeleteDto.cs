using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Profile
{
    public class UserDeleteDto : DtoBase
    {
        /// <summary>
        /// The user delete reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public UserDeleteDto(UserDeleteResponse response) : base(response)
        {
        }
    }
}
