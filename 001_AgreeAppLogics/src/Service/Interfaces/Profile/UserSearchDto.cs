using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Profile
{
    public class UserSearchDto : DtoBase
    {
        /// <summary>
        /// Passes on the reply's result, the users that matched.
        /// </summary>
        public UserSearchDto(UserSearchResponse response) : base(response)
        {
            Result = response?.Result;
        }

        public UserSearchResult Result { get; set; }
    }
}
