/*
 * Wraps the signer-attachment download response via DtoBase and copies out its file data, which
 * stays null when the response or its result is null.
 */
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes
{
    public class EnvelopeFileDataSignerAttachmentDto : DtoBase
    {
        public EnvelopeFileDataSignerAttachmentDto(EnvelopeFileDataSignerAttachmentResponse response) : base(response)
        {
            FileData = response?.Result?.FileData;
        }


        public string? FileData { get; set; }        
    }
}
