/*
 * Plain data holders for the envelope detail screen: a document entry that points to its signer
 * summary, the signer summary itself, a signer's attachment entry with its files, and a signer's
 * comment. None of these classes raise change notifications, so a bound view sees only the values
 * present when it binds. Both ShallowCopy methods use MemberwiseClone, so a copy shares reference
 * members such as DetailListSignersInfo and ListSignersInfo with its source, and changes made
 * through either one show in both.
 */
using System.Collections.Generic;
using AgreeApp.Logics.Enums;

namespace AgreeApp.Views.Model.Envelopes
{
    public class EnvelopeDetailDocumentInfoModel
    {
        public string DocumentName { get; set; }

        public string DocumentInfoId { get; set; }

        public string DocumentId { get; set; }

        public bool IsVisibleLineSeparator { get; set; }

        public DetailListSignersInfoModel DetailListSignersInfo { get; set; }

        public EnvelopeDetailDocumentInfoModel ShallowCopy()
        {
            return this.MemberwiseClone() as EnvelopeDetailDocumentInfoModel;
        }
    }

    public class DetailListSignersInfoModel
    {
        public string DocumentName { get; set; }

        public string DocumentInfoId { get; set; }

        public string ControlNumber { get; set; }

        public DocumentState? DocumentStatus { get; set; }

        public List<SignerInfoModel> ListSignersInfo { get; set; }

        public DocumentGroupingType GroupingType { get; set; }

        public EnvelopeFlowStatus? EnvelopeStatus { get; set; }

        public DetailListSignersInfoModel ShallowCopy()
        {
            return this.MemberwiseClone() as DetailListSignersInfoModel;
        }
    }

    public class EnvelopeSignerAttachmentInfoModel
    {
        public string EnvelopeSignerId { get; set; }
        
        public string Name { get; set; }
        
        /// <summary>
        /// Built on every read; a null Name concatenates as an empty string, leaving only the
        /// resource text followed by the brackets.
        /// </summary>
        public string NameDisplay => AppResources.TextAttachFile + "（" + Name + ")";
        
        public string OrganizeName { get; set; }
        
        public string Email { get; set; }

        public string Phone { get; set; }
        
        public List<AttachmentFileInfoModel> AttachmentFileList { get; set; }
    }

    public class AttachmentFileInfoModel
    {
        public string EnvelopeSignerAttachmentInfoId { get; set; }
        
        public string FileName { get; set; }
        
        public bool VisibleSeparator { get; set; }
        
        public string EnvelopeSignerIdParent { get; set; }
    }

    public class EnvelopeSignerCommentModel
    {
        public string FullName { get; set; }
        
        public string Comment { get; set; }
    }
}
