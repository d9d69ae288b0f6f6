/*
 * Fetches document detail by document info id, control number, operation and name. The detail list
 * holds one DocumentDetailInfo per entry. Each entry carries an access code, flags for permissions
 * and options, a workflow id and the signing position. The signing position comes back as a
 * SignatureField rectangle on one page.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Documents;

public class DocumentDetailRequest : RequestBase
{
    [JsonProperty("document_infos_id")]
    public string? DocumentInfoId { get; set; }

    [JsonProperty("control_number")]
    public string ControlNumber { get; set; }

    [JsonProperty("operation")]
    public OperationType Operation { get; set; }

    [JsonProperty("document_name")]
    public string DocumentName { get; set; }
}

public class DocumentDetailResponse : ResponseBase
{
    [JsonProperty("result")]
    public DocumentDetailResult Result { get; set; }
}

public class DocumentDetailResult
{
    [JsonProperty("document_detail_info")]
    public List<DocumentDetailInfo>? DocumentDetailInfos { get; set; }
}

public class DocumentDetailInfo
{
    [JsonProperty("access_code")]
    public string AccessCode { get; set; }

    [JsonProperty("is_signer_change")]
    public ChangeSignerPermission IsSignerChange { get; set; }

    [JsonProperty("signing_field")]
    public SignatureField SignatureField { get; set; }

    [JsonProperty("is_verification_use")]
    public VerificationUseType IsVerificationUse { get; set; }
    [JsonProperty("is_payment")]
    public IsPayment IsPayment { get; set; }

    [JsonProperty("is_invisibled_signature")]
    public IsInvisibledSignature IsInvisibledSignature { get; set; }
    [JsonProperty("is_confirm_document")]
    public IsConfirmDocument IsConfirmDocument { get; set; }
    [JsonProperty("is_multi_sign_position_document")]
    public IsMultiSignPositionDocument IsMultiSignPositionDocument { get; set; }
    [JsonProperty("workflow_id")]
    public string WorkflowId { get; set; }
}

public class SignatureField
{
    /// <summary>
    /// The keys here use the signing_point_* names; the property order does not matter for mapping.
    /// </summary>
    [JsonProperty("signing_point_start_x")]
    public double PointStartX { get; set; }
    [JsonProperty("signing_point_end_x")]
    public double PointEndX { get; set; }
    [JsonProperty("signing_point_start_y")]
    public double PointStartY { get; set; }
    [JsonProperty("signing_point_end_y")]
    public double PointEndY { get; set; }
    [JsonProperty("page_no")]
    public int PageNo { get; set; }


    /// <summary>
    /// Returns null for null input. Otherwise it builds a new instance with the five value fields
    /// copied, so changing the copy leaves the source untouched.
    /// </summary>
    public static SignatureField Copy(SignatureField signatureField)
    {
        if (signatureField == null) return null;
        return new SignatureField()
        {
            PageNo = signatureField.PageNo,
            PointStartX = signatureField.PointStartX,
            PointEndX = signatureField.PointEndX,
            PointStartY = signatureField.PointStartY,
            PointEndY = signatureField.PointEndY
        };
    }
}
