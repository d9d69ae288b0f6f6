/*
 * Flattens an envelope sign-info reply into three parts: the per-document sign info list, whether
 * the documents' invisible-signature flags differ, and envelope-wide settings for in-person
 * signing, upload attachments, sign reason and document storage.
 */
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.Common;
using System.Collections.Generic;
using System.Linq;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes
{
    public class EnvelopeSignInfoDto : DtoBase
    {
        public EnvelopeSignInfoDto(EnvelopeSignInfoResponse response) : base(response)
        {
            // An empty list on a missing reply or result lets the mixed check run without a null
            // check and give false.
            EnvelopeSignInfoDtos = response?.Result?.EnvelopeSignInfoDtos ?? new List<EnvelopeSignInfo>();
            // Mixed when the documents hold both invisible and visible signatures.
            IsMixedInvisibleAndNotInvisible = EnvelopeSignInfoDtos.Select(x => x.IsInvisibledSignature).Distinct().Count() > 1;
            // The envelope-wide settings stay null when there is no result.
            InPersonSkipSignerAddress = response?.Result?.InPersonSkipSignerAddress;
            InPersonRestrictHandwrite = response?.Result?.InPersonRestrictHandwrite;
            UseUploadAttachment = response?.Result?.UseUploadAttachment;
            UploadAttachmentRequired = response?.Result?.UploadAttachmentRequired;
            UploadAttachmentDescription = response?.Result?.UploadAttachmentDescription;
            IsSignReason = response?.Result?.IsSignReason;
            IsAllowNotStoreDocument = response?.Result?.IsAllowNotStoreDocument;
            IsDocumentStorage = response?.Result?.IsDocumentStorage;
        }

        public List<EnvelopeSignInfo> EnvelopeSignInfoDtos { get; set; }
        /// <summary>
        /// For three documents flagged invisible, invisible and visible, the distinct flags number
        /// two, so this is true. With a single document or an empty list there is at most one
        /// distinct flag, so it is false.
        /// </summary>
        public bool IsMixedInvisibleAndNotInvisible { get; set; }
        public InPersonSkipSignerAddress? InPersonSkipSignerAddress { get; set; }
        public InPersonRestrictHandwrite? InPersonRestrictHandwrite { get; set; }
        public UseUploadAttachment? UseUploadAttachment { get; set; }
        public UploadAttachmentRequired? UploadAttachmentRequired { get; set; }
        /// <summary>
        /// Stays null, like the nullable settings around it, when the reply has no result.
        /// </summary>
        public string UploadAttachmentDescription { get; set; }
        public IsSignReason? IsSignReason { get; set; }
        public IsAllowNotStoreDocument? IsAllowNotStoreDocument { get; set; }
        public IsDocumentStorage? IsDocumentStorage { get; set; }
    }
}
