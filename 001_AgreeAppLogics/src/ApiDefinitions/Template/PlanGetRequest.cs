/*
 * Empty request type for fetching plans; it adds nothing to RequestBase.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;

namespace AgreeApp.Logics.ApiDefinitions.Template;

public class PlanGetRequest : RequestBase
{

}
