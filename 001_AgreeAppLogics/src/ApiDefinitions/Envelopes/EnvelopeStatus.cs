/*
 * Request and reply for an envelope's current status. The reply carries the overall flow status,
 * the documents with their control numbers, and one entry per signer. Each signer entry holds that
 * signer's status, identity and token, in-person attendant details, dates, licence check flags and
 * permissions. Optional values are nullable and start as null, so keys the reply omits stay null.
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
    /// Only the envelope id is sent. No signer id or token is needed, unlike the signer-scoped
    /// requests.
    /// </summary>
    public class EnvelopeStatusRequest : RequestBase
    {
        [JsonProperty("envelope_id")]
        public string EnvelopeId { get; set; }
    }

    public class EnvelopeStatusResponse : ResponseBase
    {
        [JsonProperty("result")]
        public EnvelopeStatusResult Result { get; set; }
    }

    public class EnvelopeStatusResult
    {
        [JsonProperty("envelope_status")]
        public EnvelopeFlowStatus? EnvelopeStatus { get; set; } = null;

        [JsonProperty("document_list")]
        public List<EnvelopeDetailDocumentInfo> EnvelopeDetailDocumentInfoList { get; set; }

        [JsonProperty("signer_list")]
        public List<EnvelopeSignerInfo> EnvelopeSignerInfoList { get; set; }
    }

    public class EnvelopeDetailDocumentInfo
    {
        [JsonProperty("document_name")]        
        public string DocumentName { get; set; }

        [JsonProperty("document_id")]
        public string DocumentId { get; set; }

        [JsonProperty("document_infos_id")]
        public string DocumentInfoId { get; set; }
                
        [JsonProperty("control_number")]
        public string ControlNumber { get; set; }
    }

    /// <summary>
    /// Each signer entry includes its own envelope_signer_id and envelope_sign_token, which is the
    /// pair the signer-scoped requests in this namespace take together with the envelope id.
    /// </summary>
    public class EnvelopeSignerInfo
    {
        /// <summary>
        /// order_no arrives as a string, so ordering signers needs a numeric conversion. Sorting
        /// the raw strings would put "10" before "2".
        /// </summary>
        [JsonProperty("order_no")]
        public string OrderNo { get; set; }

        [JsonProperty("sign_status")]
        public EnvelopeSignerStatus SignedStatus { get; set; }

        [JsonProperty("organize_name")]
        public string OrganizeName { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("user_id")]
        public string UserId { get; set; }

        [JsonProperty("envelope_signer_id")]
        public string EnvelopeSignerId { get; set; }

        [JsonProperty("envelope_sign_token")]
        public string EnvelopeSignToken { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("attendant_division_name")]
        public string InPersonAttendantDivisionName { get; set; }

        [JsonProperty("attendant_name")]
        public string InPersonAttendantName { get; set; }

        [JsonProperty("attendant_email")]
        public string InPersonAttendantEmail { get; set; }

        /// <summary>
        /// Slash-separated pattern for this key, unlike the dash-and-T pattern used for
        /// signing_datetime in EnvelopeSignInfo.
        /// </summary>
        [JsonProperty("signing_datetime")]
        [JsonConverter(typeof(DateTimeNullableConverter), "yyyy/MM/dd HH:mm:ss")]
        public DateTime? SigningDateTime { get; set; } = null;

        /// <summary>
        /// No converter is attached here, so Newtonsoft's default date parsing applies.
        /// </summary>
        [JsonProperty("sign_due_date")]
        public DateTime? SignDueDate { get; set; } = null;

        [JsonProperty("is_drivers_license_format_check_use")]
        public IsDriverLicenseCheckUse? IsDriverLicenseCheckUse { get; set; } = null;

        [JsonProperty("is_drivers_license_format_check_limit_orver")]
        public IsDriverLicenseCheckLimitOver? IsDriverLicenseCheckLimitOver { get; set; } = null;

        [JsonProperty("access_code")]
        public string AccessCode { get; set; }

        [JsonProperty("is_signer_change")]
        public ChangeSignerPermission IsSignerChange { get; set; }

        [JsonProperty("payment_type")]
        public IsPayment PaymentType { get; set; }

        [JsonProperty("is_confirm_document")]
        public IsConfirmDocument IsConfirmDocument { get; set; }

        [JsonProperty("workflow_id")]
        public string WorkflowId { get; set; }

        [JsonProperty("sign_type")]
        public SignType? SignType { get; set; } = null;

        [JsonProperty("comment")]
        public string Comment { get; set; }
    }
}
