using AgreeApp.Logics.ApiDefinitions.Signatures;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeApp.Logics.Service.Interfaces.SignaturePad
{
    public class SignatureRegisterDto : DtoBase
    {
        public SignatureRegisterDto(SignatureRegisterReponse response) : base(response)
        {
            // Stays null when the reply or its Result is missing.
            SignatureId = response?.Result?.SignatureId;
        }

        public string SignatureId { get; set; }
    }
}
