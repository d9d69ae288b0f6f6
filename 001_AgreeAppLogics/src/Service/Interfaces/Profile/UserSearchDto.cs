using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Profile
{
    public class UserSearchDto : DtoBase
    {
        /// <summary>
        /// The user search reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public UserSearchDto(UserSearchResponse response) : base(response)
        {
        }
    }
}
