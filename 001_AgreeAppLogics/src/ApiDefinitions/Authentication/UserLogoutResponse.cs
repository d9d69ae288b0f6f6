/*
 * Logout response type that adds nothing to ResponseBase.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;
namespace AgreeApp.Logics.ApiDefinitions.Authentication;
public class UserLogoutResponse : ResponseBase
{
}
