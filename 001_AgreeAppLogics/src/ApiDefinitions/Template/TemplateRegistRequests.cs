using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Template;

/// <summary>
/// Request body for sending a contract from a template. The signer, approver, recipient, fill field
/// and folder arrays refer to IDs returned by TemplateDetailResponse.
/// </summary>
public class TemplateRegistRequest : RequestBase
{
    /// <summary>
    /// テンプレートID
    /// </summary>
    [JsonProperty("envelope_template_id")]
    public string EnvelopeTemplateId { get; set; }

    /// <summary>
    /// テンプレート名
    /// </summary>
    [JsonProperty("envelope_name")]
    public string EnvelopeName { get; set; }

    /// <summary>
    /// 送信者の名前
    /// </summary>
    [JsonProperty("sender_name")]
    public string SenderName { get; set; }

    /// <summary>
    /// 送信者の会社名
    /// </summary>
    [JsonProperty("sender_post_name")]
    public string SenderPostName { get; set; }

    /// <summary>
    /// 希望時刻に決裁通知メールを送信するかどうか
    /// 
    /// 0：一括送信
    /// 1：個別送信
    /// </summary>
    [JsonProperty("is_compilation_mail")]
    public long? IsCompilationMail { get; set; }
    
    /// <summary>
    /// Webフック通知を設定するかどうか
    /// 
    /// 0：Webフック連携OFF
    /// 1：Webフック連携ON
    /// </summary>
    [JsonProperty("is_web_hook")]
    public long? IsWebHook { get; set; }
    
    /// <summary>
    /// 送信者のメールアドレスをリプライトゥに運用した場合、
    /// 宛先不達時に受け取れるメールアドレス（エイリアスアドレス）を用意
    /// </summary>
    [JsonProperty("bounced_note_mail")]
    public string BouncedNoteMail { get; set; }
    
    /// <summary>
    /// Approvers in workflow order; see ApproverList.OrderNo.
    /// </summary>
    [JsonProperty("approver_list")]
    public ApproverList[] ApproverList { get; set; }
    
    /// <summary>
    /// Signers on the sender's side.
    /// </summary>
    [JsonProperty("our_signer_list")]
    public OurSignerList[] OurSignerList { get; set; }
    
    /// <summary>
    /// Signers on the partner side, including the payment settings for each partner.
    /// </summary>
    [JsonProperty("partner_signer_list")]
    public PartnerSignerList[] PartnerSignerList { get; set; }
    
    /// <summary>
    /// Recipients who get the documents without signing.
    /// </summary>
    [JsonProperty("not_signer_list")]
    public NotSignerList[] NotSignerList { get; set; }
    
    /// <summary>
    /// いくつ必要なフィールドが提供している
    /// </summary>
    [JsonProperty("fill_field_list")]
    public FillFieldList[] FillFieldList { get; set; }
    
    /// <summary>
    /// Folders to file the sent contract in, given by folder ID.
    /// </summary>
    [JsonProperty("folder_list")]
    public FolderList[] FolderList { get; set; }
}

/// <summary>
/// A value for one fill field, matched by FillFieldId to FillFieldListRecord in the template
/// detail.
/// </summary>
public class FillFieldList
{
    /// <summary>
    /// FillFieldId
    /// </summary>
    [JsonProperty("fill_field_id")]
    public string FillFieldId { get; set; }

    /// <summary>
    /// 署名者へのコメント
    /// </summary>
    [JsonProperty("comment")]
    public string Comment { get; set; }

    /// <summary>
    /// テンプレートが署名者からチェックマークに使用される場合、
    /// 署名者がチェック/非チェック状態を設定するための値
    /// </summary>
    [JsonProperty("checked")]
    public CheckBoxState? Checked { get; set; }
}

/// <summary>
/// One recipient who does not sign. The length limits in the comments below are not checked by this
/// type.
/// </summary>
public class NotSignerList
{
    /// <summary>
    /// 受領者名
    /// 
    /// 1～64文字
    /// </summary>
    [JsonProperty("name")]
    public string Name { get; set; }

    /// <summary>
    /// 所属会社名
    /// 
    /// 0～100文字
    /// </summary>
    [JsonProperty("organize_name")]
    public string OrganizeName { get; set; }

    /// <summary>
    /// メールアドレス
    /// 
    /// 0～256文字
    /// </summary>
    [JsonProperty("email")]
    public string Email { get; set; }

    /// <summary>
    /// 電話番号
    /// 
    /// 0～30文字
    /// 
    /// ※半角0～9、ハイフンのみ入力可
    /// </summary>
    [JsonProperty("phone_number")]
    public string PhoneNumber { get; set; }

    /// <summary>
    /// 本人認証で使用する認証方法
    /// 
    /// 1：取引先毎設定
    /// 2：録画公証（旧ビデオ通話）
    /// 3：アクセスした日時の記録（旧受信通知送信）
    ///
    /// ※本人認証の利用については取扱説明書をご確認ください。
    /// </summary>
    [JsonProperty("phone_permit_date")]
    public string PhonePermitDate { get; set; }

    /// <summary>
    /// 受信者へのメッセージ
    /// 
    /// 0～1000文字
    /// </summary>
    [JsonProperty("comment")]
    public string Comment { get; set; }

    /// <summary>
    /// アクセスコード認証で使用する認証コード
    /// 
    /// 1～20桁
    /// </summary>
    [JsonProperty("download_code")]
    public string DownloadCode { get; set; }

    /// <summary>
    /// 送信者への通知（SMS）する電話番号
    /// 
    /// 0～30文字
    /// </summary>
    [JsonProperty("download_code_phone_number")]
    public string DownloadCodePhoneNumber { get; set; }

    /// <summary>
    /// 送信完了メール言語の設定
    /// 
    /// ja：日本語（default）
    /// en：英語
    /// ko：韓国語
    /// th：タイ語
    /// id：インドネシア語
    /// zh-CN：中国語簡体字
    /// zh-TW：繁体字
    /// </summary>
    [JsonProperty("language")]
    public string Language { get; set; }
    
    /// <summary>
    /// 書類
    /// </summary>
    [JsonProperty("document_list")]
    public ReceiverDocumentSendingOption[] DocumentList { get; set; }
}

/// <summary>
/// Chooses per document whether it is sent to a recipient who does not sign; left null, the comment
/// gives the default as 1.
/// </summary>
public class ReceiverDocumentSendingOption
{
    /// <summary>
    /// テンプレート書類ID
    /// </summary>
    [JsonProperty("template_documents_id")]
    public string TemplateDocumentsId { get; set; }

    /// <summary>
    /// 送信時に送信するかどうかを設定
    /// 
    /// default: 1
    /// </summary>
    [JsonProperty("is_send")]
    public ReceiverDocumentSendingSetting? IsSend { get; set; }
}

/// <summary>
/// One signer on the sender's side. Every option is nullable, so when a value is null it is left to
/// the server or the template.
/// </summary>
public class OurSignerList
{
    /// <summary>
    /// テンプレートの署名者の利用状態
    /// </summary>
    [JsonProperty("use_template")]
    public UseTemplate? UseTemplate { get; set; }
    
    /// <summary>
    /// 順番
    /// </summary>
    [JsonProperty("order_no")]
    public long? OrderNo { get; set; }

    /// <summary>
    /// 署名（捺印）以外の用途に利用した場合も、
    /// 契約書の編集権限を付与したい場合は、
    /// 「１：署名」を指定
    /// 
    /// 0：契約締結を伴わない通知
    /// 1：署名
    /// </summary>
    [JsonProperty("sign_type")]
    public SignType? SignType { get; set; }

    /// <summary>
    /// メールアドレス
    /// 
    /// 0～256文字
    /// </summary>
    [JsonProperty("email")]
    public string Email { get; set; }

    /// <summary>
    /// 署名者へのメッセージ
    /// 
    /// 0～1000文字
    /// </summary>
    [JsonProperty("comment")]
    public string Comment { get; set; }

    /// <summary>
    /// アクセスコード認証で使用するアクセスコード
    /// 
    /// 1～20文字
    /// </summary>
    [JsonProperty("access_code")]
    public string AccessCode { get; set; }

    /// <summary>
    /// 認証方法でアクセスした日時の記録」を選択した際に
    /// 送信者へ通知（SMS）する電話番号
    /// 
    /// 非利用：0～64文字
    /// 利用：1～464文字
    /// 
    /// ※半角0～9、ハイフン を入力可
    /// </summary>
    [JsonProperty("access_code_phone_number")]
    public string AccessCodePhoneNumber { get; set; }


    /// <summary>
    /// 署名者に署名者の変更を許可するかどうかを設定
    /// 
    /// 0：許可しない
    /// 1：許可する
    /// </summary>
    [JsonProperty("is_signer_change")]
    public ChangeSignerPermission? IsSignerChange { get; set; }
    
    /// <summary>
    /// Attached-file option for this signer; nullable.
    /// </summary>
    [JsonProperty("is_attached_file")]
    public TemplateIsAttachedFile? IsAttachedFile { get; set; }
    
    /// <summary>
    /// Send-mail option for this signer; nullable.
    /// </summary>
    [JsonProperty("is_send_mail")]
    public TemplateIsSendMail? IsSendMail { get; set; }

    /// <summary>
    /// 送信完了メール言語の設定
    /// 
    /// ja：日本語（default）
    /// en：英語
    /// ko：韓国語
    /// th：タイ語
    /// id：インドネシア語
    /// zh-CN：中国語簡体字
    /// zh-TW：繁体字
    /// </summary>
    [JsonProperty("language")]
    public string Language { get; set; }
}

/// <summary>
/// One partner-side signer. OrderNo is a non-nullable int, so it is always sent and defaults to 0,
/// unlike OurSignerList.OrderNo, which is a nullable long.
/// </summary>
public class PartnerSignerList
{
    /// <summary>
    /// 順番
    /// </summary>
    [JsonProperty("order_no")]
    public int OrderNo { get; set; }
    
    /// <summary>
    /// 署名（捺印）以外の用途に利用した場合も、
    /// 契約書の編集権限を付与したい場合は、
    /// 「１：署名」を指定
    /// 
    /// 0：契約締結を伴わない通知
    /// 1：署名
    /// </summary>
    [JsonProperty("sign_type")]
    public SignType? SignType { get; set; }
    
    /// <summary>
    /// 名前（フルネーム）
    /// 
    /// 64文字以内
    /// </summary>
    [JsonProperty("name")]
    public string Name { get; set; }

    /// <summary>
    /// 所属会社名
    /// 
    /// 0～100文字
    /// </summary>
    [JsonProperty("organize_name")]
    public string OrganizeName { get; set; }

    /// <summary>
    /// メールアドレス
    /// 
    /// 0～256文字
    /// </summary>
    [JsonProperty("email")]
    public string Email { get; set; }

    /// <summary>
    /// 電話番号
    /// 
    /// 0～30文字
    /// ※半角数字
    /// </summary>
    [JsonProperty("phone_number")]
    public string PhoneNumber { get; set; }

    /// <summary>
    /// 本人認証で使用する認証方法
    /// 
    /// 1：取引先毎設定
    /// 2：録画公証（旧ビデオ通話）
    /// 3：アクセスした日時の記録（旧受信通知送信）
    /// 
    /// ※本人認証の利用については取扱説明書をご確認ください。
    /// </summary>
    [JsonProperty("phone_permit_date")]
    public string PhonePermitDate { get; set; }

    /// <summary>
    /// 署名者へのメッセージ
    /// 
    /// 0～1000文字
    /// </summary>
    [JsonProperty("comment")]
    public string Comment { get; set; }

    /// <summary>
    /// 署名者の代理開封者のメールアドレス
    /// 
    /// 0～256文字
    /// </summary>
    [JsonProperty("attendant_email")]
    public string AttendantEmail { get; set; }

    /// <summary>
    /// アクセスコード認証で使用する認証コード
    /// 
    /// 1～20桁
    /// </summary>
    [JsonProperty("access_code")]
    public string AccessCode { get; set; }

    /// <summary>
    /// 認証方法でアクセスした日時の記録」を選択した際に送信者へ通知（SMS）する電話番号
    /// 
    /// 非利用：0～64文字
    /// 利用：1～464文字
    /// 
    /// ※半角0～9、ハイフン を入力可
    /// </summary>
    [JsonProperty("access_code_phone_number")]
    public string AccessCodePhoneNumber { get; set; }
    

    /// <summary>
    /// 署名者に署名者の変更を許可するかどうかを設定
    /// 
    /// 0：許可しない
    /// 1：許可する
    /// </summary>
    [JsonProperty("is_signer_change")]
    public ChangeSignerPermission? IsSignerChange { get; set; }

    /// <summary>
    /// Attached-file option for this partner signer; nullable.
    /// </summary>
    [JsonProperty("is_attached_file")]
    public TemplateIsAttachedFile? IsAttachedFile { get; set; }
    
    /// <summary>
    /// Send-mail option for this partner signer; nullable.
    /// </summary>
    [JsonProperty("is_send_mail")]
    public TemplateIsSendMail? IsSendMail { get; set; }

    /// <summary>
    /// 送信完了メール言語の設定
    /// 
    /// ja：日本語（default）
    /// en：英語
    /// ko：韓国語
    /// th：タイ語
    /// id：インドネシア語
    /// zh-CN：中国語簡体字
    /// zh-TW：繁体字
    /// </summary>
    [JsonProperty("language")]
    public string Language { get; set; }
    
    /// <summary>
    /// 請求方法型決済種別（支払回数・分割回数）
    /// 
    /// クレジットカード決済：1（1 回払い）
    /// KEY-IN 決済：2（2 回払い）
    /// リボ払い：R
    /// 分割払い：3-36 （分割払いは、指定された回数で分割する）
    /// </summary>
    [JsonProperty("payment_type")]
    public string PaymentType { get; set; }

    /// <summary>
    /// 請求方法型の取引金額（1-9,999,999 円）
    /// </summary>
    [JsonProperty("amount")]
    public string Amount { get; set; }
    
    /// <summary>
    /// 請求件名
    /// </summary>
    [JsonProperty("description")]
    public string Description { get; set; }
    
    /// <summary>
    ///  証型サブスクリプション決済開始年（西暦 4 桁の数値で指定）
    /// </summary>
    [JsonProperty("subscription_start_year")]
    public string SubscriptionStartYear { get; set; }
    
    /// <summary>
    /// 証型サブスクリプション決済開始月
    /// </summary>
    [JsonProperty("subscription_start_month")]
    public string SubscriptionStartMonth { get; set; }

    /// <summary>
    /// 証型サブスクリプション決済売上計上日（月額決済の場合は 1~31、年額決済の場合は 1~31,99 で指定）
    /// </summary>
    [JsonProperty("subscription_sale_date")]
    public string SubscriptionSaleDate { get; set; }
    
    /// <summary>
    /// 書類
    /// </summary>
    [JsonProperty("document_list")]
    public SignerDocumentSendingOption[] DocumentList { get; set; }
}

/// <summary>
/// One approver. OrderNo is a non-nullable int, so an unset value is sent as 0.
/// </summary>
public class ApproverList
{
    /// <summary>
    /// 順番
    /// </summary>
    [JsonProperty("order_no")]
    public int OrderNo { get; set; }

    /// <summary>
    /// 名前（姓名の間のスペースは全角にしてください）
    /// </summary>
    [JsonProperty("name")]
    public string Name { get; set; }

    /// <summary>
    /// メールアドレス
    /// </summary>
    [JsonProperty("email")]
    public string Email { get; set; }

    /// <summary>
    /// 職位
    /// </summary>
    [JsonProperty("post_name")]
    public string PostName { get; set; }
}

/// <summary>
/// Folder reference; Id holds a FolderRecord.FolderId from the folder list.
/// </summary>
public class FolderList
{
    /// <summary>
    /// Folder ID as returned by the folder list response.
    /// </summary>
    [JsonProperty("id")]
    public string Id { get; set; }
}

/// <summary>
/// Per-document option for a partner signer. IsVerificationUse is not nullable, so it is always
/// sent; unset, it is the enum's zero value.
/// </summary>
public class SignerDocumentSendingOption
{
    /// <summary>
    /// テンプレート書類ID
    /// </summary>
    [JsonProperty("template_documents_id")]
    public string TemplateDocumentsId { get; set; }

    /// <summary>
    /// ファイル鍵保護の設定
    /// 
    /// 返却値
    /// 
    /// なし：0
    /// あり：1
    /// default: 0
    /// </summary>
    [JsonProperty("is_verification_use")]
    public VerificationUseType IsVerificationUse { get; set; }

}
