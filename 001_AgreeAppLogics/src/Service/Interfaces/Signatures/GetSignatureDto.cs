using AgreeApp.Logics.ApiDefinitions.Signatures;
using AgreeApp.Logics.Service.Interfaces.Common;
using System.Collections.Generic;

namespace AgreeApp.Logics.Service.Interfaces.Signatures
{
    public class GetSignatureDto : DtoBase
    {
        public GetSignatureDto(GetSignatureResponse response) : base(response)
        {
            // An empty list rather than null, so callers can count and search without a null check.
            Signatures = response?.Result?.SignatureInfo ?? new List<SignatureResult>();
        }

        public List<SignatureResult> Signatures { get; set; }
    }
}
