/*
 * Submits a signature for one signer on one document. The signer is identified by xid, document
 * info id, document token and signer id. SignImage selects how the signature is supplied, through
 * a registered image name, a signature id, or sign image data. Three lists answer the document's
 * additional fields, each keyed by additional_field_id to match BaseSignatureField.Id. The
 * response adds nothing to ResponseBase.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Documents
{
    public class DocumentSignetRequest : RequestBase
    {
        [JsonProperty("xid")]
        public string Xid { get; set; }

        [JsonProperty("document_infos_id")]
        public string DocumentInfoId { get; set; }

        [JsonProperty("document_token")]
        public string DocumentToken { get; set; }

        [JsonProperty("signer_id")]
        public string SignerId { get; set; }

        [JsonProperty("sign_image")]
        public SignImageType SignImage { get; set; }

        [JsonProperty("registered_image")]
        public string RegisteredImageName { get; set; }

        /// <summary>
        /// Sent as a list of URL strings under verification_image_url_list.
        /// </summary>
        [JsonProperty("verification_image_url_list")]
        public List<string> VerificationImage { get; set; }

        [JsonProperty("signature_id")]
        public string SignatureId { get; set; }

        [JsonProperty("sign_image_data")]
        public string SignImageData { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("free_text_field")]
        public List<FreeTextFieldSignetRequest> FreeTextFields { get; set; }
        [JsonProperty("check_box_field")]
        public List<CheckBoxFieldSignetRequest> CheckBoxFields { get; set; }
        [JsonProperty("additional_sign_field")]
        public List<AdditionalSignFieldSignetRequest> AdditionalSignFields { get; set; }
    }

    /// <summary>
    /// Sends only the field id and the comment text; placement and other attributes are not sent
    /// back.
    /// </summary>
    public class FreeTextFieldSignetRequest
    {
        [JsonProperty("additional_field_id")]
        public string Id { get; set; }
        [JsonProperty("comment")]
        public string? Comment { get; set; }
    }

    public class CheckBoxFieldSignetRequest
    {
        [JsonProperty("additional_field_id")]
        public string Id { get; set; }
        [JsonProperty("checked")]
        public CheckBoxState Checked { get; set; }
    }

    public class AdditionalSignFieldSignetRequest
    {
        [JsonProperty("additional_field_id")]
        public string Id { get; set; }

        /// <summary>
        /// A string field, so the image bytes travel as text inside the JSON body.
        /// </summary>
        [JsonProperty("signature_image_bytes")]
        public string SignatureImageBytes { get; set; }
    }

    public class DocumentSignetResponse : ResponseBase
    {
    }
}
