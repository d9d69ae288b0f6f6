/*
 * Request and response shapes for paged envelope search; the request also implements
 * ISearchRequest. The request carries optional filters: name, envelope and document IDs, document
 * state, creation window, search type and in-person flag. Page and PerPage are plain ints, so they
 * are sent as 0 when left unset. StatusContract and IncludingTotalcount are marked JsonIgnore, so
 * they stay on the client and never reach the request body. The reply holds the matching
 * EnvelopeSearch rows plus a total count, with creation times parsed by DateTimeNullableConverter
 * using the fixed pattern yyyy/MM/dd HH:mm:ss.
 */
using AgreeApp.Logics.ApiDefinitions.Share;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.JsonConverters;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes;

/// <summary>
/// 封筒検索
/// </summary>
public class EnvelopeSearchRequest : RequestBase, ISearchRequest
{
    /// <summary>
    /// 封筒名称
    /// </summary>
    [JsonProperty("envelope_name")]
    public string? EnvelopeName { get; set; }

    /// <summary>
    /// 封筒ID
    /// </summary>
    [JsonProperty("envelope_id")]
    public string? EnvelopeId { get; set; }

    /// <summary>
    /// ドキュメントID
    /// </summary>
    [JsonProperty("document_id")]
    public string? DocumentId { get; set; }

    /// <summary>
    /// 文書情報ステータス
    /// </summary>
    [JsonProperty("status")]
    public DocumentState? Status { get; set; }

    /// <summary>
    ///  現在のページ
    /// </summary>
    [JsonProperty("page")]
    public int Page { get; set; }

    /// <summary>
    /// 一ページに表示される件数
    /// </summary>
    [JsonProperty("per_page")]
    public int PerPage { get; set; }

    /// <summary>
    /// 作成者指定 単位
    /// </summary>
    [JsonProperty("created_at_from_unit")]
    public CreatedAtFromUnit? CreatedFromUnit { get; set; }

    /// <summary>
    /// 作成者指定 時点
    /// </summary>
    [JsonProperty("created_at_from")]
    public CreateAtFrom? CreatedFrom { get; set; }

    /// <summary>
    /// 検索種別
    /// </summary>
    [JsonProperty("search_type")]
    public SearchType? SearchType { get; set; }
    
    /// <summary>
    /// In-person signing filter; like the other nullable filters it is written as null when unset,
    /// unless serializer settings drop nulls.
    /// </summary>
    [JsonProperty("is_in_person")]
    public IsInpersonSignature? IsInpersonSignature { get; set; }

    /// <summary>
    /// 契約状態区分
    /// </summary>
    [JsonIgnore]
    public ContractStateGroup? StatusContract { get; set; }
        
    /// <summary>
    /// 件数取得方法区分
    /// </summary>
    [JsonIgnore]
    public IncludingTotalcount IncludingTotalcount { get; set; } = default!;
}

public class EnvelopeSearchResponse : ResponseBase
{
    [JsonProperty("result")]
    public EnvelopeSearchResult Result { get; set; } = default!;
}

/// <summary>
/// Count is the total number of envelopes, while EnvelopeSearchInfo holds the rows returned for the
/// requested page, so a page count follows from both; for example, Count 45 with PerPage 20 gives
/// ceil(45/20) = 3 pages.
/// </summary>
public class EnvelopeSearchResult
{
    /// <summary>
    /// 封筒リスト
    /// </summary>
    [JsonProperty("envelope_list")]
    public List<EnvelopeSearch> EnvelopeSearchInfo { get; set; } = default!;

    /// <summary>
    /// 封筒総数
    /// </summary>
    [JsonProperty("count")]
    public int Count { get; set; } = default!;
}

/// <summary>
/// One row of the search result. IsExpired, IsDriversLicenseFormatCheckLimitOrver and IsManaged are
/// non-nullable enums, so a reply that omits them leaves the enum's zero value rather than null.
/// </summary>
public class EnvelopeSearch
{
    [JsonProperty("envelope_id")]
    public string EnvelopeId { get; set; } = default!;

    [JsonProperty("document_id")]
    public string DocumentId { get; set; } = default!;

    /// <summary>
    /// Distinct from DocumentId; this document_infos_id form is the key that
    /// MyNumberRegistrationReadyRequest sends.
    /// </summary>
    [JsonProperty("document_infos_id")]
    public string DocumentInfosId { get; set; } = default!;
    
    /// <summary>
    /// Nullable, since a reply may carry no control number.
    /// </summary>
    [JsonProperty("control_number")]
    public string? ControlNumber { get; set; }

    [JsonProperty("envelope_name")]
    public string EnvelopeName { get; set; } = default!;

    /// <summary>
    /// 文書情報ステータス
    /// </summary>
    [JsonProperty("status")]
    public DocumentState? Status { get; set; } = default!;

    /// <summary>
    /// 封筒ステータス
    /// </summary>
    [JsonProperty("envelope_status")]
    public EnvelopeSearchStatus? EnvelopeStatus { get; set; } = default!;

    /// <summary>
    /// 作成日時
    /// </summary>
    [JsonConverter(typeof(DateTimeNullableConverter), "yyyy/MM/dd HH:mm:ss")]
    [JsonProperty("created_at")]
    public DateTime? CreatedAt { get; set; } = default!;

    /// <summary>
    /// 作成者
    /// </summary>
    [JsonProperty("created_by")]
    public string? CreatedBy { get; set; } = default!;
        
    /// <summary>
    /// 作成者名
    /// </summary>
    [JsonProperty("created_by_name")]
    public string? CreateByName { get; set; } = default!;
        
    /// <summary>
    /// 作成者名組織
    /// </summary>
    [JsonProperty("created_by_organize")]
    public string? CreateByOrganize { get; set; } = default!;

    /// <summary>
    /// 期限切区分
    /// </summary>
    [JsonProperty("is_expiration")]
    public IsExpiration IsExpired { get; set; } = default!;
    
    /// <summary>
    /// Nullable, so code that branches on the sign type has to handle the no-value case first.
    /// </summary>
    [JsonProperty("sign_type")]
    public SignType? SignType { get; set; } = default!;
    
    /// <summary>
    /// ワークフロートークン
    /// </summary>
    [JsonProperty("workflow_token")]
    public string WorkflowToken { get; set; } = default!;
    
    /// <summary>
    /// ワークフローID
    /// </summary>
    [JsonProperty("workflow_id")]
    public string? WorkflowId { get; set; } = default!;

    /// <summary>
    /// 免許証チェック超過
    /// </summary>
    [JsonProperty("is_drivers_license_format_check_limit_orver")]
    public IsDriverLicenseCheckLimitOver IsDriversLicenseFormatCheckLimitOrver { get; set; } = default!;

    /// <summary>
    /// 受信大量一括
    /// </summary>
    [JsonProperty("is_managed")]
    public IsManaged IsManaged { get; set; } = default!;
}
