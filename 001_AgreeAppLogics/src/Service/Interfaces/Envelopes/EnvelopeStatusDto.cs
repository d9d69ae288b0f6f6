/*
 * Wraps an envelope status reply and exposes the signer list apart from the full Result.
 */
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Common;
using System.Collections.Generic;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes
{
    public class EnvelopeStatusDto : DtoBase
    {
        public EnvelopeStatusDto(EnvelopeStatusResponse response) : base(response)
        {
            // The list is empty when the reply or result is missing, while Result itself stays
            // null then.
            EnvelopeSignerInfoListDtos = response?.Result?.EnvelopeSignerInfoList ?? new List<EnvelopeSignerInfo>();
            Result = response?.Result;
        }

        public List<EnvelopeSignerInfo> EnvelopeSignerInfoListDtos { get; set; }

        public EnvelopeStatusResult Result { get; set; }
    }
}
