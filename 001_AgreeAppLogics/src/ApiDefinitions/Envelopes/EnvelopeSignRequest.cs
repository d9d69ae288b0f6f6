/*
 * Request body that submits a signer's completed signing of an envelope. Besides the three
 * envelope identifiers, it sends one entry per document holding the signature images and the
 * values entered into free text, check box and date fields, each tied to its field by
 * additional_field_id. It also carries the storage choice, target folders, in-person contact
 * details and attachments.
 */
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes
{
    public class EnvelopeSignRequest : RequestBase
    {
        [JsonProperty("envelope_id")]
        public string EnvelopeId { get; set; }

        [JsonProperty("envelope_signer_id")]
        public string EnvelopeSignerId { get; set; }

        [JsonProperty("envelope_sign_token")]
        public string EnvelopeSignToken { get; set; }

        [JsonProperty("document_list")]
        public List<EnvelopeSignRequestDocumentInfo> EnvelopeSignRequestDocumentInfo { get; set; }

        [JsonProperty("is_sp")]
        public IsSpEnvelopeSign IsSpEnvelopeSign { get; set; }

        /// <summary>
        /// Reuses the IsAllowNotStoreDocument type that the sign-info result reports, sending the
        /// signer's choice back under is_not_store.
        /// </summary>
        [JsonProperty("is_not_store")]
        public IsAllowNotStoreDocument IsNotStore { get; set; }

        [JsonProperty("folder_list")]
        public List<FolderItem> FolderList { get; set; }

        [JsonProperty("in_person_signer_email")]
        public string InPersonSignerEmail { get; set; }

        [JsonProperty("in_person_signer_sms")]
        public string InPersonSignerSms { get; set; }

        /// <summary>
        /// Each attachment travels inline, with its content as a string in file_data alongside its
        /// name.
        /// </summary>
        [JsonProperty("attachment_file_list")]
        public List<AttachmentFile> AttachmentFileList { get; set; }
    }

    public class AttachmentFile
    {
        [JsonProperty("file_data")]
        public string FileData { get; set; }

        [JsonProperty("file_name")]
        public string FileName { get; set; }
    }
    /// <summary>
    /// Field values are grouped per document by document_id. The field ids available to a caller
    /// are the Id properties of the typed lists in the matching EnvelopeSignInfo, which are copied
    /// from the reply.
    /// </summary>
    public class EnvelopeSignRequestDocumentInfo
    {
        [JsonProperty("document_id")]
        public string DocumentId { get; set; }

        [JsonProperty("image_list")]
        public List<EnvelopeAdditionalSignatureRequest> SignatureList { get; set; }

        [JsonProperty("free_text_field")]
        public List<FreeTextFieldEnvelopeSignRequest> FreeTextFields { get; set; }

        [JsonProperty("check_box_field")]
        public List<CheckBoxFieldEnvelopeSignRequest> CheckBoxFields { get; set; }
        
        [JsonProperty("date_field")]
        public List<DateFieldEnvelopeSignRequest> DateFields { get; set; }

        [JsonProperty("verification_image_url_list")]
        public List<string> VerificationImage { get; set; }

    }

    /// <summary>
    /// sign_image states the kind of image. registered_image, signature_id and sign_image_data are
    /// separate string slots for the image itself.
    /// </summary>
    public class EnvelopeAdditionalSignatureRequest
    {
        [JsonProperty("sign_image")]
        public EnvelopeSignImageType SignImageType { get; set; }

        [JsonProperty("additional_field_id")]
        public string AdditionalSignatureId { get; set; }

        [JsonProperty("registered_image")]
        public string RegisteredImage { get; set; }

        [JsonProperty("signature_id")]
        public string SignatureId { get; set; }

        [JsonProperty("sign_image_data")]
        public string SignImageData { get; set; }
    }

    public class FreeTextFieldEnvelopeSignRequest
    {
        [JsonProperty("additional_field_id")]
        public string Id { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }
    }

    public class CheckBoxFieldEnvelopeSignRequest
    {
        [JsonProperty("additional_field_id")]
        public string Id { get; set; }

        [JsonProperty("checked")]
        public CheckBoxState Checked { get; set; }
    }

    /// <summary>
    /// The date value is sent as a string under comment, the same key that free text uses.
    /// </summary>
    public class DateFieldEnvelopeSignRequest
    {
        [JsonProperty("additional_field_id")]
        public string Id { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }
    }

    public class FolderItem
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
