using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Profile
{
    public class AccountDeleteDto : DtoBase
    {
        /// <summary>
        /// The account delete reply carries no extra data beyond what DtoBase reads from the response.
        /// </summary>
        public AccountDeleteDto(AccountDeleteResponse response) : base(response)
        {
        }
    }
}
