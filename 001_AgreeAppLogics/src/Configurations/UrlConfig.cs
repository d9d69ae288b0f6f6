/*
 * Holds fixed web addresses the app opens or builds on: legal pages, help articles, feedback
 * forms, news, store listings, account pages and web signing entry points. Most topics come as
 * En/Jp pairs, and callers choose one by language. Some entries are fragments or prefixes that
 * must be joined with a runtime value rather than opened alone.
 */
namespace AgreeApp.Logics.Configurations;

public class UrlConfig
{
    /// <summary>
    /// Unlike most pairs, this one has no Jp suffix: PrivacyPolicy and PrivacyPolicyEn form the
    /// pair.
    /// </summary>
    public const string PrivacyPolicy = "https://www.corp-group.example/privacy/";
    public const string PrivacyPolicyEn = " https://www.corp-group.example/english/privacy/";
    public const string TermsAndConditionsEn = "https://www.esign-service.example/order/pdf/en/agreement.pdf";
    public const string TermsAndConditionsJp = "https://www.esign-service.example/order/pdf/agreement.pdf";
    public const string AgreeHelpCenterEn = "https://helpcenter.esign-service.example/hc/en-us";
    public const string AgreeHelpCenterJp = "https://helpcenter.esign-service.example/hc/ja";
    /// <summary>
    /// Paired with FeedbackEn in the same way as the privacy entries, with the unsuffixed name as
    /// the non-English form.
    /// </summary>
    public const string Feedback = "https://www.esign-service.example/form/";
    public const string FeedbackEn = "https://www.esign-service.example/form_en/";
    /// <summary>
    /// Maintenance and Notice hold the identical address, so either name opens the same news page.
    /// </summary>
    public const string Maintenance = "https://www.esign-service.example/news/";
    public const string PlanInfo = "https://www.esign-service.example/price/?id=app";
    public const string Notice = "https://www.esign-service.example/news/";
    public const string NewFeaturesNotice = "https://www.esign-service.example/app/roadmap.html";
    /// <summary>
    /// Points only into the Japanese help-center path, and no English counterpart is defined.
    /// </summary>
    public const string MyNumberHelpLink = "https://helpcenter.esign-service.example/hc/ja/articles/4403342445209";
    public const string RequestTemplateGuideEn = "https://www.esign-service.example/app-static/envelope/regist/";
    public const string RequestTemplateGuideJp = "https://www.esign-service.example/app-static/envelope/regist/ja.html";
    public const string AccessCodeGuideEn = "https://www.esign-service.example/app-static/envelope/accesscode/";
    public const string AccessCodeGuideJp = "https://www.esign-service.example/app-static/envelope/accesscode/ja.html";
    public const string DownloadCodeGuideEn = "https://www.esign-service.example/app-static/envelope/downloadcode/";
    public const string DownloadCodeGuideJp = "https://www.esign-service.example/app-static/envelope/downloadcode/ja.html";
    public const string MenuBannerInterview = "https://www.esign-service.example/form_interview/";
    /// <summary>
    /// The path contains non-ASCII characters stored unescaped in the literal.
    /// </summary>
    public const string StoreUrliOS = "https://apps.apple.com/us/app/電子印鑑gmoサイン/id1557198586";
    public const string StoreUrlAndroid = "https://play.google.com/store/apps/details?id=com.norvoza.agree.android";
    public const string CreateTemplateGuideHelpCenter = "https://helpcenter.esign-service.example/hc/ja/articles/4423980913433-発注書など同じ文書を繰り返し使う-文書テンプレート-活用レシピ-";
    /// <summary>
    /// Kept as one literal that includes a long query string and a fragment after #. Changing any
    /// part changes the exact link opened.
    /// </summary>
    public const string NoticeOfDriverLicenseCapturing = "https://helpcenter.esign-service.example/hc/ja/articles/8975711639449?_gl=1*1h4if4j*_ga*ODYwMTY1MTcxLjE2NTkzMjEzNjc.*_ga_V0FJE31KDJ*MTY2OTc4MTY4Mi4zNTguMS4xNjY5NzgxNzg4LjAuMC4w&_ga=2.181759079.1526390144.1669611637-860165171.1659321367&_gac=1.24781768.1666589751.CjwKCAjwzNOaBhAcEiwAD7Tb6KUt6DUSwkwbe1Elm280Y_kNQGK1REyu1w9Ov2B4JZ-WgSWaVWnFQBoCSGQQAvD_BwE#:~:text=お願いします%E3%80%82-,＜撮影時の注意事項＞,-以下の場合";
    /// <summary>
    /// This is not a full address but a suffix starting with &amp;. It is only valid when appended
    /// to a URL that already has a query string.
    /// </summary>
    public const string SignOnWebRedirectQuerry = "&redirectTo=true";
    public const string HelpCenter2FAEn = "https://helpcenter.esign-service.example/hc/en-us/articles/900004497463-Enable-2FA-Authentication-Through-User-Profile";
    public const string HelpCenter2FAJp = "https://helpcenter.esign-service.example/hc/ja/articles/900003533166--管理者メニュー-二要素認証";
    public const string ForgotPassword = "https://secure.esign-service.example/passwords/reset/";
    public const string RegistrationJp = "https://secure.esign-service.example/freeRequestForm/";
    public const string RegistrationEn = "https://secure.esign-service.example/freeRequestFormEn/";
    /// <summary>
    /// This entry and the next two end with an open query parameter (token= or envelopeSignersId=).
    /// They are prefixes, and the caller must append the token or signer id.
    /// </summary>
    public const string SignContractOnWebWithEnvelopeSignToken = "https://secure.esign-service.example/envelopeEsigns/prepare?token=";
    public const string SignRealSealOnWebWithEnvelopeSignToken = "https://secure.esign-service.example/envelopeDsigns/prepare?token=";
    public const string SignRealSealOnWebWithEnvelopeSignerId = "https://secure.esign-service.example/envelopeDsigns/sameAccountSign?envelopeSignersId=";

    // Web version
    public const string UrlWebVersion = "https://secure.esign-service.example/top/";
}
