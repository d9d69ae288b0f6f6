/*
 * Describes the JSON detail of one template as Newtonsoft.Json reads it. The result object holds
 * the template's name and changeability plus four lists: signers, items signers are asked to
 * insert, documents, and receivers who do not sign. Each document holds its own fill fields and,
 * for each signer entry, a list of sign fields placed by page and start/end points. Records link
 * only by shared keys: fill fields carry insert_item_id like the insert items, and per-document
 * signer entries carry signer_id like the signer list. The classes hold data and check nothing.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Template;

/// <summary>
/// Top of the detail answer. The template sits under the result key, and its TemplateId uses the
/// same template_id key that TemplateDetailRequest sends, so a caller can compare the two.
/// </summary>
public class TemplateDetailResponse : ResponseBase
{
    /// <summary>
    /// Json.NET leaves this null when the body has no result key, so code reading SignerList or the
    /// other lists must check it first.
    /// </summary>
    [JsonProperty("result")]
    public TemplateDetailResult Result { get; set; }
}

/// <summary>
/// Every list here is null, not empty, when its key is missing, since nothing initializes them. The
/// record types are nested here, so outside code names them as
/// TemplateDetailResult.DocumentListRecord and so on. SignerListRecord.OrderNo is a string while
/// DocumentListRecord.OrderNo is an int, so sorting signers as text puts "10" before "2" unless
/// parsed first. In SignerListRecord every enum except AccessCodeType is nullable. A JSON null for
/// access_code_type makes Json.NET throw while converting, while a missing key just leaves the
/// enum's default.
/// </summary>
public class TemplateDetailResult
{
    /// <summary>
    /// テンプレートID　
    /// </summary>
    [JsonProperty("template_id")]
    public string TemplateId { get; set; }

    /// <summary>
    /// テンプレート名
    /// </summary>
    [JsonProperty("template_name")]
    public string TemplateName { get; set; }

    /// <summary>
    /// 説明
    /// </summary>
    [JsonProperty("description")]
    public string Description { get; set; }

    /// <summary>
    /// テンプレートを変更できるかどうか
    /// 
    /// ※署名者の書類へのアクセス権限に対応しています。
    /// </summary>
    [JsonProperty("is_changeable")]
    public RequestTemplateIsChangeable IsChangeable { get; set; }
    
    /// <summary>
    /// 送信に必要なID
    /// </summary>
    [JsonProperty("signer_list")]
    public List<SignerListRecord> SignerList { get; set; }
    
    /// <summary>
    /// 署名者に挿入を依頼する項目
    /// </summary>
    [JsonProperty("insert_item_list")]
    public List<InsertItemListRecord> InsertItemList { get; set; }

    /// <summary>
    /// A 書類の一覧
    /// </summary>
    [JsonProperty("document_list")]
    public List<DocumentListRecord> DocumentList { get; set; }
    
    /// <summary>
    /// 受領者の情報
    /// </summary>
    [JsonProperty("not_signer_list")]
    public List<NotSignerResponse> NotSignerList { get; set; }
    
    /// <summary>
    /// 送信に必要なID
    /// </summary>
    public class SignerListRecord
    {
        /// <summary>
        /// 署名者ID
        /// </summary>
        [JsonProperty("signer_id")]
        public string SignerId { get; set; }
        
        /// <summary>
        /// 署名者の種類
        /// </summary>
        [JsonProperty("signer_type")]
        public SignerTypeTemplate? SignerType { get; set; }
        
        /// <summary>
        /// 送信に必要なID
        /// </summary>
        [JsonProperty("sign_type")]
        public SignType? SignType { get; set; }
        
        /// <summary>
        /// ユーザーID
        /// </summary>
        [JsonProperty("user_id")]
        public string UserId { get; set; }
        
        /// <summary>
        /// ユーザー名
        /// </summary>
        [JsonProperty("name_nm")]
        public string Name { get; set; }
        
        /// <summary>
        /// ユーザーのメールアドレス
        /// </summary>
        [JsonProperty("email")]
        public string Email { get; set; }
        
        /// <summary>
        /// 将来、外部参加者で使用される予定
        /// </summary>
        [JsonProperty("is_or_sign")]
        public IsOrSignTemplate? IsOrSign { get; set; }

        /// <summary>
        /// 署名者の変更を許可するか
        /// </summary>
        [JsonProperty("is_signer_change")]
        public IsSignerChangeTemplate? IsSignerChange { get; set; }
        
        /// <summary>
        /// コメント
        /// </summary>
        [JsonProperty("comment")]
        public string Comment { get; set; }

        /// <summary>
        /// アクセスコード認証での認証方法
        /// </summary>
        [JsonProperty("access_code_type")]
        public AccessCodeType AccessCodeType { get; set; }
        
        /// <summary>
        /// 順番
        /// </summary>
        [JsonProperty("order_no")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 内部参加者で使用
        /// ユーザー表示のための情報
        /// </summary>
        [JsonProperty("division_nm")]
        public string Division { get; set; }

        /// <summary>
        /// 代理開封部署
        /// </summary>
        [JsonProperty("attendant_division_name")]
        public string AttendantDivisionName { get; set; }
        
        /// <summary>
        /// 代理開封者の名前
        /// </summary>
        [JsonProperty("attendant_name")]
        public string AttendantName { get; set; }
        
        /// <summary>
        /// 代理開封者のメールアドレス
        /// </summary>
        [JsonProperty("attendant_email")]
        public string AttendantEmail { get; set; }
    }
    
    /// <summary>
    /// 署名者に挿入を依頼する項目
    /// </summary>
    public class InsertItemListRecord
    {
        /// <summary>
        /// 挿入項目コメントID
        /// </summary>
        [JsonProperty("insert_item_id")]
        public string InsertItemId { get; set; }

        /// <summary>
        /// 項目名
        /// </summary>
        [JsonProperty("item_name")]
        public string ItemName { get; set; }

        /// <summary>
        /// 必須かどうか
        /// </summary>
        [JsonProperty("is_required")]
        public SignFieldRequried IsRequired { get; set; }
    }
    
    /// <summary>
    /// A 書類の一覧
    /// </summary>
    public class DocumentListRecord
    {
        /// <summary>
        /// テンプレート書類ID
        /// </summary>
        [JsonProperty("template_documents_id")]
        public string TemplateDocumentsId { get; set; }

        /// <summary>
        /// 書類名
        /// </summary>
        [JsonProperty("document_name")]
        public string DocumentName { get; set; }
        
        /// <summary>
        /// 説明
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }
        
        /// <summary>
        /// ファイル名
        /// </summary>
        [JsonProperty("file_name")]
        public string FileName { get; set; }

        /// <summary>
        /// 表示順
        /// </summary>
        [JsonProperty("order_no")]
        public int OrderNo { get; set; }
        
        /// <summary>
        /// 書類に必要な情報 事前に定義された、動的に入力する部分がある場合に使用
        /// </summary>
        [JsonProperty("fill_field_list")]
        public List<FillFieldListRecord> FillFieldList { get; set; }

        /// <summary>
        /// アプリ側で使用しないデータ
        /// This data does not include a fill field operated by public API.
        /// </summary>
        [JsonProperty("document_signer_list")]
        public List<DocumentSignerList> DocumentSignersList { get; set; }

        /// <summary>
        /// 書類に必要な情報
        /// </summary>
        public class FillFieldListRecord
        {
            /// <summary>
            /// FillFieldId
            /// </summary>
            [JsonProperty("fill_field_id")]
            public string FillFieldId { get; set; }

            /// <summary>
            /// 挿入項目コメントID
            /// </summary>
            [JsonProperty("insert_item_id")]
            public string InsertItemId { get; set; }

            /// <summary>
            /// フィールドの種類
            /// </summary>
            [JsonProperty("field_type")]
            public TemplateFillFieldType SigningFieldType { get; set; }

            /// <summary>
            /// 署名フィールドの変数X1
            /// </summary>
            [JsonProperty("point_start_x")]
            public double PointStartX { get; set; }

            /// <summary>
            /// 署名フィールドの変数Y1
            /// </summary>
            [JsonProperty("point_start_y")]
            public double PointStartY { get; set; }

            /// <summary>
            /// 署名フィールドのX2変数
            /// </summary>
            [JsonProperty("point_end_x")]
            public double PointEndX { get; set; }

            /// <summary>
            /// 署名フィールドのY2変数
            /// </summary>
            [JsonProperty("point_end_y")]
            public double PointEndY { get; set; }

            /// <summary>
            /// 表示ページ
            /// </summary>
            [JsonProperty("page_no")]
            public int PageNo { get; set; }

            /// <summary>
            /// コメント
            /// </summary>
            [JsonProperty("comment")]
            public string Comment { get; set; }
            
            /// <summary>
            /// チェックボックスの値
            /// </summary>
            [JsonProperty("checked")]
            public CheckBoxState? Checked { get; set; }
            
            /// <summary>
            /// タグ
            /// </summary>
            [JsonProperty("tag")]
            public string Tag { get; set; }
            
            /// <summary>
            /// 署名者が選択可能なチェックボックス編集時最大フォントサイズ
            /// </summary>
            [JsonProperty("font_size_scale")]
            public double? FontSizeScale { get; set; }
            
            /// <summary>
            /// 日付フォーマット形式"YYYY/MM/DD","YYYY/MM","MM/DD","YYYY年M月D日","YYYY年M月","M月D日"
            /// </summary>
            [JsonProperty("date_field_format_type")]
            public DateFormatType? DateFieldFormatType { get; set; }
        }
        
        /// <summary>
        /// Settings for one signer entry on this document. Its signer_id key, the same key
        /// SignerListRecord uses, is the only field tying it back to the template's signer list.
        /// SignFieldsList holds the fields placed for that entry.
        /// </summary>
        public class DocumentSignerList
        {
            /// <summary>
            /// A string id to match against SignerListRecord.SignerId. Nothing here parses or
            /// normalizes it, so matching is by exact text.
            /// </summary>
            [JsonProperty("signer_id")]
            public string SignerId { get; set; }
            
            /// <summary>
            /// Nullable: it is null both when is_sign is missing and when it is JSON null, so a
            /// reader cannot tell those cases apart.
            /// </summary>
            [JsonProperty("is_sign")]
            public TemplateDocumentActionIsSign? IsSign { get; set; }
            
            /// <summary>
            /// Same nullable handling as IsSign; test HasValue before reading the enum.
            /// </summary>
            [JsonProperty("is_show")]
            public TemplateDocumentActionIsShow? IsShow { get; set; }
            
            /// <summary>
            /// Nullable here. SignerDocumentSendingOption.IsVerificationUse uses the same
            /// VerificationUseType without a question mark, so copying this value across needs a
            /// choice for the null case.
            /// </summary>
            [JsonProperty("is_verification_use")]
            public VerificationUseType? IsVerificationUse { get; set; }
            
            /// <summary>
            /// Not nullable, unlike the flags above. A missing key leaves the enum's default value,
            /// but a JSON null makes Json.NET throw during conversion, which fails the read of the
            /// whole response.
            /// </summary>
            [JsonProperty("is_drivers_license_format_check_use")]
            public IsDriverLicenseCheckUse IsDriversLicenseFormatCheckUse { get; set; }
            
            /// <summary>
            /// Null when sign_field_list is absent, so loop over it only after a null check.
            /// </summary>
            [JsonProperty("sign_field_list")]
            public List<SignFieldList> SignFieldsList { get; set; }

            /// <summary>
            /// One field placed on a page for this signer entry. It shares the point_start,
            /// point_end and page_no keys with FillFieldListRecord. Here, though, field_type maps
            /// to TemplateSignType instead of TemplateFillFieldType, and FontSizeScale is float?
            /// rather than double?, so copying between the two needs a cast. The start and end
            /// points are plain doubles; nothing here orders them or checks the page number.
            /// </summary>
            public class SignFieldList
            {
                /// <summary>
                /// フィールドの種類
                /// </summary>
                [JsonProperty("field_type")]
                public TemplateSignType SigningFieldType { get; set; }

                /// <summary>
                /// 署名フィールドの変数X1
                /// </summary>
                [JsonProperty("point_start_x")]
                public double PointStartX { get; set; }

                /// <summary>
                /// 署名フィールドの変数Y1
                /// </summary>
                [JsonProperty("point_start_y")]
                public double PointStartY { get; set; }

                /// <summary>
                /// 署名フィールドのX2変数
                /// </summary>
                [JsonProperty("point_end_x")]
                public double PointEndX { get; set; }

                /// <summary>
                /// 署名フィールドのY2変数
                /// </summary>
                [JsonProperty("point_end_y")]
                public double PointEndY { get; set; }

                /// <summary>
                /// 表示ページ
                /// </summary>
                [JsonProperty("page_no")]
                public int PageNo { get; set; }

                /// <summary>
                /// 必須かどうか
                /// </summary>
                [JsonProperty("is_required")]
                public SignFieldRequried IsRequired { get; set; }

                /// <summary>
                /// 署名者に初期値として選択された状態にするかどうか
                /// </summary>
                [JsonProperty("is_default_checked")]
                public CheckBoxState? IsDefaultChecked { get; set; }

                /// <summary>
                /// 署名時に日付フィールドを表示するかどうか
                /// </summary>
                [JsonProperty("is_set_up_sign_date")]
                public IsSetUpSignDate IsSetUpSignDate { get; set; }

                /// <summary>
                /// プレースホルダーテキスト
                /// </summary>
                [JsonProperty("placeholder_text")]
                public string PlaceholderText { get; set; }

                /// <summary>
                /// タグ
                /// </summary>
                [JsonProperty("tag")]
                public string Tag { get; set; }

                /// <summary>
                /// 署名者が選択可能な署名フィールド編集時最大フォントサイズ
                /// </summary>
                [JsonProperty("font_size_scale")]
                public float? FontSizeScale { get; set; }

                /// <summary>
                /// 日付フォーマット形式"YYYY/MM/DD","YYYY/MM","MM/DD","YYYY年M月D日","YYYY年M月","M月D日"
                /// </summary>
                [JsonProperty("date_field_format_type")]
                public DateFormatType? DateFieldFormatType { get; set; }
            }
        }
    }

    /// <summary>
    /// ADR
    /// 受領者の情報
    /// </summary>
    public class NotSignerResponse
    {
        /// <summary>
        /// 受領者名
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// 受領者の会社名
        /// </summary>
        [JsonProperty("organize_name")]
        public string OrganizeName { get; set; }
        
        /// <summary>
        /// 受領者のメールアドレス
        /// </summary>
        [JsonProperty("email")]
        public string Email { get; set; }
        
        /// <summary>
        /// 電話番号
        /// </summary>
        [JsonProperty("phone_number")]
        public string PhoneNumber { get; set; }
        
        /// <summary>
        /// 取引先固定プルダウン値
        /// </summary>
        [JsonProperty("phone_permit_date")]
        public string PhonePermitDate { get; set; }
        
        /// <summary>
        /// 受信者へのメッセージ
        /// </summary>
        [JsonProperty("comment")]
        public string Comment { get; set; }
        
        /// <summary>
        /// アクセスコード認証の認証方法
        /// </summary>
        [JsonProperty("download_code_type")]
        public DownloadCodeType? DownloadCodeType { get; set; }
        
        /// <summary>
        /// 通知メールの言語
        /// </summary>
        [JsonProperty("language")]
        public string Language { get; set; }
    }
}
