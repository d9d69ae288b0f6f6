/*
 * Empty request type for fetching folders; it adds nothing to RequestBase.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;

namespace AgreeApp.Logics.ApiDefinitions.Template;

public class FolderGetRequest : RequestBase
{
}
