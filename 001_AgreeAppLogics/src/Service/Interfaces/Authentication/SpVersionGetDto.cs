using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Authentication;

public class SpVersionGetDto : DtoBase
{
    /// <summary>
    /// The version check reply carries no extra data beyond what DtoBase reads from the response.
    /// </summary>
    public SpVersionGetDto(SpVersionGetResponse response) : base(response)
    {
    }
}
