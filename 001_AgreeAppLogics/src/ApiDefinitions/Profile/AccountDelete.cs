/*
 * Empty request and response types for account deletion, adding nothing to their bases.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;


namespace AgreeApp.Logics.ApiDefinitions.Profile;


public class AccountDeleteRequest : RequestBase
{
}

public class AccountDeleteResponse : ResponseBase
{
}
