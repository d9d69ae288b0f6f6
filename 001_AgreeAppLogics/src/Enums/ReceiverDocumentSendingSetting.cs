/*
 * Whether documents are sent to the receiver: 0 do not send, 1 send.
 */
namespace AgreeApp.Logics.Enums
{
    public enum ReceiverDocumentSendingSetting
    {
        DoNotSend = 0,
        Send = 1,
    }
}
