/*
 * Wraps a version check reply. DtoBase takes the status fields, and Result is null when the reply
 * is missing.
 */
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Authentication;

public class SpVersionGetDto : DtoBase
{
    public SpVersionGetDto(SpVersionGetResponse response) : base(response)
    {
        Result = response?.Result;
    }

    public SpVersionGetResult Result { get; set; }
}
