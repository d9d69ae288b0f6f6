using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.JsonConverters;
using Newtonsoft.Json;


namespace AgreeApp.Logics.ApiDefinitions.Template;

/// <summary>
/// テンプレート一覧取得 （signerList 省略）
/// </summary>
public class SignerList
{
    /// <summary>
    /// 順番
    /// </summary>
    [JsonProperty("order_no")]
    public long OrderNo { get; set; } = default!;

    /// <summary>
    /// 氏名
    /// </summary>
    [JsonProperty("name")]
    public string Name { get; set; } = default!;

    /// <summary>
    /// 組織
    /// </summary>
    [JsonProperty("organize_name")]
    public string OrganizeName { get; set; } = default!;

    /// <summary>
    /// メールアドレス
    /// </summary>
    [JsonProperty("email")]
    public string Email { get; set; } = default!;

    /// <summary>
    /// 携帯番号
    /// </summary>
    [JsonProperty("phone_number")]
    public string PhoneNumber { get; set; } = default!;

    /// <summary>
    /// サイナーID
    /// </summary>
    [JsonProperty("envelope_signer_id")]
    public string EnvelopeSignerId { get; set; } = default!;

    /// <summary>
    /// セキュリティトークン
    /// </summary>
    [JsonProperty("envelope_sign_token")]
    public string EnvelopeSignToken { get; set; } = default!;

    /// <summary>
    /// サイナー操作状態
    /// </summary>
    [JsonProperty("sign_status")]
    public long SignStatus { get; set; } = default!;
}

/// <summary>
/// テンプレート一覧取得 - リクエスト
/// </summary>
        public class TemplateSearchRequest : RequestBase
        {
            /// <summary>
            /// テンプレート変更可否
            /// </summary>
            /// <remarks>
            /// 変更不可をユーザより選択されたときは、APIへの送付値は”1”とすること。
            /// 変更可能をユーザより選択されたときは、APIへの送付値は”0”とすること。
            /// </remarks>
            [JsonProperty("is_changeable")]
            public RequestTemplateIsChangeable IsChangeable { get; set; } = default!;

            /// <summary>
            /// 現在のページ
            /// </summary>
            [JsonProperty("page")]
            public int? Page { get; set; }

            /// <summary>
            /// 一ページに表示される件数
            /// </summary>
            [JsonProperty("per_page")]
            public int? PerPage { get; set; }
        }

/// <summary>
/// テンプレート一覧取得 - レスポンス
/// </summary>
public class TemplateSearchResponse : ResponseBase
{
    /// <summary>
    /// 結果
    /// </summary>
    [JsonProperty("result")]
    public TemplateSearchResult Result { get; set; } = default!;
}

/// <summary>
/// One page of templates from the search. TemplateList holds only the requested page, while Count
/// is the total across all pages, so use Count, not TemplateList.Count, to work out the page count.
/// </summary>
public class TemplateSearchResult
{
    /// <summary>
    /// テンプレート一覧
    /// </summary>
    [JsonProperty("template_list")]
    public List<TemplateListRecord> TemplateList { get; set; } = default!;

    /// <summary>
    /// 総件数
    /// </summary>
    [JsonProperty("count")]
    public int Count { get; set; } = default!;
}

/// <summary>
/// テンプレート一覧データ
/// </summary>
public class TemplateListRecord
{
    /// <summary>
    /// テンプレートID
    /// </summary>
    [JsonProperty("template_id")]
    public string TemplateId { get; set; } = default!;

    /// <summary>
    /// テンプレート名
    /// </summary>
    [JsonProperty("template_name")]
    public string TemplateName { get; set; } = default!;
    
    /// <summary>
    /// テンプレートの情報の変更可否
    /// </summary>
    [JsonProperty("is_changeable")]
    public RequestTemplateIsChangeable IsChangeable { get; set; } = default!;
}
