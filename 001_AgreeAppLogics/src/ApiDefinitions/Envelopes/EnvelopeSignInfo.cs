/*
 * Defines the request for an envelope's signing information and the shape of the reply. The result
 * holds envelope-level options as nullable values, so a key the reply omits stays null instead of
 * taking a type default, together with a list of documents to sign. Each document carries one flat
 * list of additional fields tagged by field_type. Computed, non-serialized properties split that
 * list into typed objects for signatures, free text, check boxes and dates, copying geometry and
 * settings and filling in defaults. Separate JSON shapes cover fill fields and the typed date
 * field.
 */
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.JsonConverters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes
{
    /// <summary>
    /// Selects which signer's view of which envelope to fetch. The same three identifiers recur in
    /// the sign, comment and update-status requests.
    /// </summary>
    public class EnvelopeSignInfoRequest : RequestBase
    {
        [JsonProperty("envelope_id")]
        public string EnvelopeId { get; set; }

        [JsonProperty("envelope_signer_id")]
        public string EnvelopeSignerId { get; set; }

        [JsonProperty("envelope_sign_token")]
        public string EnvelopeSignToken { get; set; }
    }

    public class EnvelopeSignInfoResponse : ResponseBase
    {
        [JsonProperty("result")]
        public EnvelopeSignInfoResult Result { get; set; }
    }

    /// <summary>
    /// Options for the signing session. Apart from the document list and the description string,
    /// every property here is a nullable value.
    /// </summary>
    public class EnvelopeSignInfoResult
    {
        [JsonProperty("document_list")]
        public List<EnvelopeSignInfo> EnvelopeSignInfoDtos { get; set; }

        [JsonProperty("is_sign_reason")]
        public IsSignReason? IsSignReason { get; set; }

        /// <summary>
        /// The = null initializers equal the default of a nullable property. A key missing from the
        /// reply leaves the value null, which callers can tell apart from any value that was sent.
        /// </summary>
        [JsonProperty("is_document_storage")]
        public IsDocumentStorage? IsDocumentStorage { get; set; } = null;
        /// <summary>
        /// The attribute still binds to the property below, despite the blank line between them.
        /// </summary>
        [JsonProperty("is_allow_not_store_document")]

        public IsAllowNotStoreDocument? IsAllowNotStoreDocument { get; set; } = null;

        [JsonProperty("in_person_restrict_handwrite")]
        public InPersonRestrictHandwrite? InPersonRestrictHandwrite { get; set; } = null;

        [JsonProperty("in_person_skip_signer_address")]
        public InPersonSkipSignerAddress? InPersonSkipSignerAddress { get; set; } = null;

        [JsonProperty("in_person_keep_login")]
        public InPersonKeepLogin? InPersonKeepLogin { get; set; } = null;

        [JsonProperty("use_upload_attachment")]
        public UseUploadAttachment? UseUploadAttachment { get; set; } = null;

        [JsonProperty("is_sms_access_code_use")]
        public IsSmsAccessCodeUse? IsSmsAccessCodeUse { get; set; } = null;

        [JsonProperty("upload_attachment_required")]
        public UploadAttachmentRequired? UploadAttachmentRequired { get; set; } = null;

        [JsonProperty("upload_attachment_description")]
        public string UploadAttachmentDescription { get; set; }
    }

    /// <summary>
    /// One document of the envelope as returned for signing. Properties marked JsonProperty come
    /// from the reply. The JsonIgnore ones are computed on each read from AdditionalSignInfoFields
    /// and are never serialized.
    /// </summary>
    public class EnvelopeSignInfo
    {
        [JsonProperty("document_name")]
        public string DocumentName { get; set; }

        [JsonProperty("document_id")]
        public string DocumentId { get; set; }

        [JsonProperty("document_infos_id")]
        public string DocumentInfoId { get; set; }

        /// <summary>
        /// These three are declared without ?, so unlike the options below, a missing key leaves
        /// the default of their type rather than null.
        /// </summary>
        [JsonProperty("document_type")]
        public DocumentType DocumentType { get; set; }

        [JsonProperty("is_verification_use")]
        public VerificationUseType IsVerificationUse { get; set; }

        [JsonProperty("is_invisibled_signature")]
        public IsInvisibledSignature IsInvisibledSignature { get; set; }

        [JsonProperty("is_drivers_license_format_check_use")]
        public IsDriverLicenseCheckUse? IsDriverLicenseCheckUse { get; set; } = null;

        [JsonProperty("is_drivers_license_format_checked")]
        public IsDriverLicenseChecked? IsDriverLicenseChecked { get; set; } = null;

        [JsonProperty("is_ts_pdf_download")]
        public IsTsPdfDownload? IsTsPdfDownload { get; set; } = null;

        /// <summary>
        /// The format string is handed to the DateTimeNullableConverter constructor. It is a
        /// dash-and-T pattern, unlike the slash pattern used for signing_datetime in
        /// EnvelopeStatus.
        /// </summary>
        [JsonProperty("signing_datetime")]
        [JsonConverter(typeof(DateTimeNullableConverter), "yyyy-MM-ddTHH:mm:ss")]
        public DateTime? SigningDateTime { get; set; }

        [JsonProperty("signing_field")]
        public SignatureField SignatureField { get; set; }

        /// <summary>
        /// Raw list mixing every additional field kind. It must be non-null before any typed getter
        /// below is read, because each getter starts by reading its Count.
        /// </summary>
        [JsonProperty("additional_field_list")]
        public List<AdditionalSignInfoField> AdditionalSignInfoFields { get; set; }

        /// <summary>
        /// Builds a fresh list on every read, so edits to the returned list are not kept. Entries
        /// whose FieldType is AdditionalSignature become AdditionalSignatureField, with id, tag,
        /// page, required flag and both corner points copied. Other kinds, and entries with a null
        /// FieldType, are skipped.
        /// </summary>
        [JsonIgnore]
        public List<AdditionalSignatureField> AdditionalSignatureFields
        {
            get
            {
                var fields = new List<AdditionalSignatureField>();
                // An empty source returns the empty list at once. The loop would produce the same
                // result.
                if (AdditionalSignInfoFields.Count == 0)
                {
                    return fields;
                }

                foreach (var field in AdditionalSignInfoFields)
                    if (field.FieldType == EnvelopeSignInfoFieldType.AdditionalSignature)
                    {
                        var signatureField = new AdditionalSignatureField
                        {
                            Id = field.Id,
                            Tag = field.Tag,
                            PointStartX = field.PointStartX,
                            PointStartY = field.PointStartY,
                            PointEndX = field.PointEndX,
                            PointEndY = field.PointEndY,
                            PageNo = field.PageNo,
                            Required = field.Required,
                        };
                        fields.Add(signatureField);
                    }
                return fields;
            }
        }

        /// <summary>
        /// Applies the same filtering to FreeText entries. The reply's comment becomes FreeText,
        /// the placeholder is copied, and the font scale is converted to a size.
        /// </summary>
        [JsonIgnore]
        public List<FreeTextField> FreeTextFields
        {
            get
            {
                var fields = new List<FreeTextField>();
                if (AdditionalSignInfoFields.Count == 0)
                {
                    return fields;
                }

                foreach (var field in AdditionalSignInfoFields)
                    if (field.FieldType == EnvelopeSignInfoFieldType.FreeText)
                    {
                        // FontSizeScale is the reply's font_size_scale multiplied by 10, and a
                        // missing scale gives 10. For example, a scale of 1.5 yields 15, so the
                        // default 10 matches a scale of 1.
                        var signatureField = new FreeTextField
                        {
                            Id = field.Id,
                            Tag = field.Tag,
                            PointStartX = field.PointStartX,
                            PointStartY = field.PointStartY,
                            PointEndX = field.PointEndX,
                            PointEndY = field.PointEndY,
                            PageNo = field.PageNo,
                            Required = field.Required,
                            FreeText = field.Comment,
                            PlaceholderText = field.PlaceholderText,
                            FontSizeScale = field.FontSizeScale != null ? field.FontSizeScale.Value*10f : 10,
                        };
                        fields.Add(signatureField);
                    }
                return fields;
            }
        }

        /// <summary>
        /// Check box entries keep both the current checked state and the default checked state
        /// exactly as received.
        /// </summary>
        [JsonIgnore]
        public List<CheckBoxField> CheckBoxFields
        {
            get
            {
                var fields = new List<CheckBoxField>();
                if (AdditionalSignInfoFields.Count == 0)
                {
                    return fields;
                }

                foreach (var field in AdditionalSignInfoFields)
                    if (field.FieldType == EnvelopeSignInfoFieldType.Checkbox)
                    {
                        var signatureField = new CheckBoxField
                        {
                            Id = field.Id,
                            Tag = field.Tag,
                            PointStartX = field.PointStartX,
                            PointStartY = field.PointStartY,
                            PointEndX = field.PointEndX,
                            PointEndY = field.PointEndY,
                            PageNo = field.PageNo,
                            Required = field.Required,
                            CheckedState = field.CheckedState,
                            IsDefaultChecked = field.IsDefaultChecked
                        };
                        fields.Add(signatureField);
                    }
                return fields;
            }
        }

        /// <summary>
        /// Date entries reuse the ×10 font scaling and fall back to DateFormatType.YearMonthDay
        /// when date_field_format_type is absent. IsSetUpSignDate is copied unchanged.
        /// </summary>
        [JsonIgnore]
        public List<DateField> DateFields
        {
            get
            {
                var fields = new List<DateField>();
                if (AdditionalSignInfoFields.Count == 0)
                {
                    return fields;
                }

                foreach (var field in AdditionalSignInfoFields)
                    if (field.FieldType == EnvelopeSignInfoFieldType.Date)
                    {
                        // Example: a date entry sent with font_size_scale 2 and no format type
                        // becomes FontSizeScale 20 with format YearMonthDay.
                        var signatureField = new DateField
                        {
                            Id = field.Id,
                            Tag = field.Tag,
                            PointStartX = field.PointStartX,
                            PointStartY = field.PointStartY,
                            PointEndX = field.PointEndX,
                            PointEndY = field.PointEndY,
                            PageNo = field.PageNo,
                            Required = field.Required,
                            FontSizeScale = field.FontSizeScale != null ? field.FontSizeScale.Value * 10f : 10,
                            IsSetUpSignDate = field.IsSetUpSignDate,
                            DateFieldFormatType = field.DateFieldFormatType ?? DateFormatType.YearMonthDay
                        };
                        fields.Add(signatureField);
                    }
                return fields;
            }
        }

        /// <summary>
        /// Fill fields arrive under their own key, separate from additional_field_list, and are
        /// kept exactly as received.
        /// </summary>
        [JsonProperty("fill_field_list")]
        public List<SignInfoFillFields> FillFieldList { get; set; }

        [JsonIgnore]
        public List<FillTextField> FillTextFields
        {
            get
            {
                var fields = new List<FillTextField>();
                return fields;
            }
        }

        [JsonIgnore]
        public List<LabelTextField> LabelTextFields
        {
            get
            {
                var fields = new List<LabelTextField>();
                return fields;
            }
        }
    }

    /// <summary>
    /// Wire shape of one entry in additional_field_list. It carries the union of settings for every
    /// field kind, and FieldType decides which typed getter picks the entry up.
    /// </summary>
    public class AdditionalSignInfoField : BaseSignatureField
    {
        [JsonProperty("field_type")]
        public EnvelopeSignInfoFieldType? FieldType { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("placeholder_text")]
        public string PlaceholderText { get; set; }

        [JsonProperty("checked")]
        public CheckBoxState CheckedState { get; set; }

        [JsonProperty("is_default_checked")]
        public CheckBoxState IsDefaultChecked { get; set; }

        /// <summary>
        /// Nullable so that an absent scale can be detected and replaced by the default size 10 in
        /// the getters.
        /// </summary>
        [JsonProperty("font_size_scale")]
        public float? FontSizeScale { get; set; }

        [JsonProperty("is_set_up_sign_date")]
        public IsSetUpSignDate IsSetUpSignDate { get; set; }

        [JsonProperty("date_field_format_type")]
        public DateFormatType? DateFieldFormatType { get; set; }
    }

    /// <summary>
    /// Typed date field produced by EnvelopeSignInfo.DateFields. Its FontSizeScale holds the
    /// already multiplied size, not the raw scale from the reply.
    /// </summary>
    public class DateField : BaseSignatureField
    {
        [JsonProperty("comment")]
        public string Comment { get; set; }
        [JsonProperty("font_size_scale")]
        public double FontSizeScale { get; set; }
        [JsonProperty("is_set_up_sign_date")]
        public IsSetUpSignDate IsSetUpSignDate { get; set; }
        [JsonProperty("date_field_format_type")]
        public DateFormatType DateFieldFormatType { get; set; }
    }

    /// <summary>
    /// Shape of entries in fill_field_list. Unlike AdditionalSignInfoField, its FieldType is not
    /// nullable, and it adds a label text.
    /// </summary>
    public class SignInfoFillFields : BaseSignatureField
    {
        [JsonProperty("field_type")]
        public EnvelopeSignInfoFieldType FieldType { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("checked")]
        public CheckBoxState CheckedState { get; set; }

        [JsonProperty("label_text")]
        public string LabelText { get; set; }

        [JsonProperty("placeholder_text")]
        public string PlaceholderText { get; set; }
    }
}
