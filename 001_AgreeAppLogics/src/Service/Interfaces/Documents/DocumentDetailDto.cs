/*
 * Takes the first document detail from the reply and lifts its signature field, verification-use
 * flag and invisible-signature flag into their own properties. The whole entry is kept as Detail.
 */
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.Common;
using System.Linq;

namespace AgreeApp.Logics.Service.Interfaces.Documents
{
    public class DocumentDetailDto : DtoBase
    {
        public DocumentDetailDto(DocumentDetailResponse response) : base(response)
        {
            // The request names one document, so its detail is the first entry; all stay null without it.
            var detail = response?.Result?.DocumentDetailInfos?.FirstOrDefault();
            SignatureField = detail?.SignatureField;
            VerificationUse = detail?.IsVerificationUse;
            InvisibledSignature = detail?.IsInvisibledSignature;
            Detail = detail;
        }

        public SignatureField SignatureField { get; set; }
        /// <summary>
        /// Nullable, so a missing detail can be told apart from every enum value.
        /// </summary>
        public VerificationUseType? VerificationUse { get; set; }
        public IsInvisibledSignature? InvisibledSignature { get; set; }
        public DocumentDetailInfo Detail { get; set; }
    }
}
