/*
 * Body for DeleteDeviceToken, which sends only what RequestBase itself carries.
 */
using AgreeApp.Logics.Helper.Network;
using AgreeApp.Logics.Infrastructure.Network.Base;

namespace AgreeApp.Logics.ApiDefinitions.Authentication;

public class DeleteDeviceTokenRequest : RequestBase
{
    
}
