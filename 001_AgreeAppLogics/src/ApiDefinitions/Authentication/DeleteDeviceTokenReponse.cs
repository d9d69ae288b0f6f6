/*
 * Response type for DeleteDeviceToken that adds nothing to ResponseBase.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;

namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class DeleteDeviceTokenReponse : ResponseBase
{
   
}
