/*
 * Empty request type for sending a verification mail; it adds nothing to RequestBase.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;

namespace AgreeApp.Logics.ApiDefinitions.Verification;

public class MailSendRequest : RequestBase
{
}
