/*
 * Logout body with no fields of its own; everything it sends comes from RequestBase.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;
namespace AgreeApp.Logics.ApiDefinitions.Authentication;
public class UserLogoutRequest : RequestBase
{
}
