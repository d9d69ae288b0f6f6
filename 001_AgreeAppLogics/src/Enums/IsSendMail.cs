/*
 * Mail sending switch: 0 does not send, 1 sends.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsSendMail
    {
        NotSendMail = 0,
        SendMail = 1,
    }
}
