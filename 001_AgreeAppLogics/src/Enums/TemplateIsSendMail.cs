/*
 * Template mail sending: Send is 1, DoNotSend is 2; 0 is unnamed.
 */
namespace AgreeApp.Logics.Enums
{
    public enum TemplateIsSendMail
    {
        Send = 1,
        DoNotSend = 2,
    }
}
