/*
 * Registers the app's pages, popups and one dialog with the Prism container, so that navigation
 * calls can resolve each screen from a string key. The Register method first adds the Mopups-based
 * popup navigation service. It then pairs each page type with its view model under a key. Most
 * keys are the view model's name, so a call such as navigating to nameof(LoginPageViewModel) opens
 * LoginPage. A few entries differ: some are keyed by their own page type name, some choose a phone
 * or tablet view at registration time, and the loading page is registered as a dialog rather than
 * a navigation target.
 */
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Page.Authentication;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.Page.Common;
using AgreeApp.Views.Page.DocumentDetail;
using AgreeApp.Views.Page.DocumentManagement;
using AgreeApp.Views.Page.Imprints;
using AgreeApp.Views.Page.Loading;
using AgreeApp.Views.Page.Menu;
using AgreeApp.Views.Page.Menus;
using AgreeApp.Views.Page.MyNumber;
using AgreeApp.Views.Page.Notifications;
using AgreeApp.Views.Page.PlanInfo;
using AgreeApp.Views.Page.PreviewDocuments;
using AgreeApp.Views.Page.Request;
using AgreeApp.Views.Page.Settings;
using AgreeApp.Views.Page.SignaturePad;
using AgreeApp.Views.Page.UserRates;
using AgreeApp.Views.Page.WorkflowApply;
using AgreeApp.Views.Util.Extensions;
using AgreeApp.Views.ViewModel.Authentication;
using AgreeApp.Views.ViewModel.Common;
using AgreeApp.Views.ViewModel.DocumentDetail;
using AgreeApp.Views.ViewModel.DocumentManagement;
using AgreeApp.Views.ViewModel.Imprints;
using AgreeApp.Views.ViewModel.Menus;
using AgreeApp.Views.ViewModel.MyNumber;
using AgreeApp.Views.ViewModel.Notifications;
using AgreeApp.Views.ViewModel.PlanInfo;
using AgreeApp.Views.ViewModel.PreviewDocuments;
using AgreeApp.Views.ViewModel.Request;
using AgreeApp.Views.ViewModel.Settings;
using AgreeApp.Views.ViewModel.SignaturePad;
using AgreeApp.Views.ViewModel.UserRates;
using AgreeApp.Views.ViewModel.WorkflowApply;
using Microsoft.Maui.Controls;
using Prism.Ioc;
using Prism.Plugin.Mopups;
using PageLoadingPage = AgreeApp.Views.Page.Loading.LoadingPage;
using PageProfilePage = AgreeApp.Views.Page.Menu.ProfilePage;

namespace AgreeApp.Views {
    /// <summary>
    /// Implements IRegistry with one method, Register. It takes Prism's IContainerRegistry and does
    /// nothing but add registrations, so it must run before any navigation call that uses these
    /// keys.
    /// </summary>
    public class NavigationRegistry : IRegistry {
        /// <summary>
        /// Each call is a plain registration with no branching, except the idiom-based entries.
        /// Keys are strings, so a key at a call site that matches no entry fails only at runtime,
        /// not at compile time. nameof keeps a key in step with its type when the type is renamed,
        /// but it also changes the string that callers must pass. The loading page is added through
        /// RegisterDialog under the name "LoadingPage". The using alias pins it to the Loading
        /// namespace's type. It is opened through the dialog service, not through page navigation.
        /// </summary>
        public void Register(IContainerRegistry containerRegistry) {
            // Registers the popup navigation service from Prism.Plugin.Mopups on the same
            // container. It runs before the page registrations below and does not depend on any of
            // them.
            containerRegistry.RegisterPopupNavigationService();

            // Registered without a view model type, so Prism gets no explicit view-to-view-model
            // pairing here. The key is the class's own name, "ObserverTitleNavigationBase", unlike
            // the view-model-named keys that follow.
            containerRegistry.RegisterForNavigation<ObserverTitleNavigationBase>(nameof(ObserverTitleNavigationBase));

            // Page: ログイン画面
            containerRegistry.RegisterForNavigation<LoginPage, LoginPageViewModel>(nameof(LoginPageViewModel));
            // Page: サインパッド画面
            containerRegistry.RegisterForNavigation<SignaturePadPage, SignaturePadPageViewModel>(nameof(SignaturePadPageViewModel));
            // Page: サインパッド画中間画面
            containerRegistry.RegisterForNavigation<SignturePageMiddlePage, SignturePageMiddlePageViewModel>(nameof(SignturePageMiddlePageViewModel));


            // The key is the view model's name, "MailSendConfirmationPageViewModel", not the
            // page's name. Callers must pass that string to reach MailSendConfirmationPage.
            containerRegistry.RegisterForNavigation<MailSendConfirmationPage, MailSendConfirmationPageViewModel>(nameof(MailSendConfirmationPageViewModel));
            // Follows the same key rule as the entry above. Navigating to
            // "MailSendCompletedPageViewModel" creates MailSendCompletedPage, with
            // MailSendCompletedPageViewModel as its binding context.
            containerRegistry.RegisterForNavigation<MailSendCompletedPage, MailSendCompletedPageViewModel>(nameof(MailSendCompletedPageViewModel));
            // Page: 二要素認証画面
            containerRegistry.RegisterForNavigation<TwoFactorAuthPage, TwoFactorAuthPageViewModel>(nameof(TwoFactorAuthPageViewModel));
            // Page: アプリのメンテナンス画面
            containerRegistry.RegisterForNavigation<MaintenancePopupPage, MaintenancePopupPageViewModel>(nameof(MaintenancePopupPageViewModel));
            // Page: 初回ログイン時の既定画像の設定
            containerRegistry.RegisterForNavigation<SetDefaultImagePage, SetDefaultImagePageViewModel>(nameof(SetDefaultImagePageViewModel));

            // Page: 署名完了ポップアップ画面
            containerRegistry.RegisterForNavigation<SignatureCompletedPage, SignatureCompletedPageViewModel>(nameof(SignatureCompletedPageViewModel));

            //署名キャンセルポップアップ
            containerRegistry.RegisterForNavigation<CancelSignaturePage, CancelSignaturePageViewModel>(nameof(CancelSignaturePageViewModel));

            // Page: サイン者変更ポップアップ
            containerRegistry.RegisterForNavigation<ChangeSignerCompletedPopup, ChangeSignerCompletedPopupViewModel>(nameof(ChangeSignerCompletedPopupViewModel));

            // Page: 再依頼完了ポップアップ
            containerRegistry.RegisterForNavigation<ReRequestCompletedPopup, ReRequestCompletedPopupViewModel>(nameof(ReRequestCompletedPopupViewModel));

            // Page: サインパッド（署名・イニシャル時間設定）画面
            containerRegistry.RegisterForNavigation<SignerDateFormatPage, SignerDateFormatPageViewModel>(nameof(SignerDateFormatPageViewModel));

            // Page: 署名署名パッド(基本設定)設定画面
            containerRegistry.RegisterForNavigationOnIdiom<GeneralSettingsPage, GeneralSettingsPageViewModel>(nameof(GeneralSettingsPageViewModel), null, typeof(GeneralSettingsTabletPage), typeof(GeneralSettingsPage));

            // Page: 言語設定画面
            containerRegistry.RegisterForNavigation<LanguageSettingPage, LanguageSettingPageViewModel>(nameof(LanguageSettingPageViewModel));

            // Page: FaceID設定画面
            containerRegistry.RegisterForNavigation<FaceIDSettingPage, FaceIDSettingPageViewModel>(nameof(FaceIDSettingPageViewModel));

            // Page: バージョン情報画面
            containerRegistry.RegisterForNavigation<VersionInformationPage, VersionInformationPageViewModel>(nameof(VersionInformationPageViewModel));

            // Page: アカウント削除画面
            containerRegistry.RegisterForNavigation<DeleteAccountPage, DeleteAccountPageViewModel>(nameof(DeleteAccountPageViewModel));

            // Page: ホーム画面
            containerRegistry.RegisterForNavigation<TabbedPage>(nameof(TabbedPage));

            // Like the TabbedPage entry above it, this has no view model type and is keyed by its
            // own class name, "BottomTabbedPage". A caller that passes a view model name here will
            // not find it.
            containerRegistry.RegisterForNavigation<BottomTabbedPage>(nameof(BottomTabbedPage));

            // Page: 文書管理画面
            containerRegistry.RegisterForNavigation<DocumentManagementPage, DocumentManagementPageViewModel>(nameof(DocumentManagementPageViewModel));

            //版表示モードポップアップ画面
            containerRegistry.RegisterForNavigation<VersionDisplayModePopupPage, VersionDisplayModePopupPageViewModel>(nameof(VersionDisplayModePopupPageViewModel));

            // Page: リクエスト画面
            containerRegistry.RegisterForNavigation<RequestTemplatePage, RequestTemplatePageViewModel>(nameof(RequestTemplatePageViewModel));

            // Page: メニュー画面
            containerRegistry.RegisterForNavigation<MenuPage, MenuPageViewModel>(nameof(MenuPageViewModel));

            // Page: メニュータブレット画面
            containerRegistry.RegisterForNavigation<MenuTabletPage, MenuTabletPageViewModel>(nameof(MenuTabletPageViewModel));

            // Page: プロフィール編集画面
            containerRegistry.RegisterForNavigation<EditProfilePage, EditProfilePageViewModel>(nameof(EditProfilePageViewModel));

            // Page: プロフィール編集入力画面
            containerRegistry.RegisterForNavigation<EditProfileInputPage, EditProfileInputPageViewModel>(nameof(EditProfileInputPageViewModel));

            //  プロフィール画面
            containerRegistry.RegisterForNavigation<PageProfilePage, ProfilePageViewModel>(nameof(ProfilePageViewModel));

            // Page: プレビュー書類画面
            containerRegistry.RegisterForNavigation<PreviewDocumentPage, PreviewDocumentPageViewModel>(nameof(PreviewDocumentPageViewModel));
            //  ワークフロー完了申請画面登録
            containerRegistry.RegisterForNavigation<WorkflowApplyPage, WorkflowApplyPageViewModel>(nameof(WorkflowApplyPageViewModel));

            // Page: 暗号化署名なし画面
            containerRegistry.RegisterForNavigation<PinCodeInvisibleSignaturePage, PinCodeInvisibleSignaturePageViewModel>(nameof(PinCodeInvisibleSignaturePageViewModel));

            // Confirmation popup for in-person signing. The key is
            // "InPersonConfirmSigningPopupViewModel", taken straight from the view model type. The
            // type names end in "Popup", with no "Page".
            containerRegistry.RegisterForNavigation<InPersonConfirmSigningPopup, InPersonConfirmSigningPopupViewModel>(nameof(InPersonConfirmSigningPopupViewModel));

            // Completion popup for in-person signing. Its key,
            // "InPersonCompletedSigningPopupViewModel", follows the same Popup-without-Page naming
            // as the confirmation entry.
            containerRegistry.RegisterForNavigation<InPersonCompletedSigningPopup, InPersonCompletedSigningPopupViewModel>(nameof(InPersonCompletedSigningPopupViewModel));

            // Unlike its two neighbours, these type names end in "PopupPage". The key is therefore
            // "InPersonSuspendSigningPopupPageViewModel", and callers must use that exact
            // spelling.
            containerRegistry.RegisterForNavigation<InPersonSuspendSigningPopupPage, InPersonSuspendSigningPopupPageViewModel>(nameof(InPersonSuspendSigningPopupPageViewModel));

            // Page: マイナンバー画面
            containerRegistry.RegisterForNavigation<MyNumberIntroPage, MyNumberIntroPageViewModel>(nameof(MyNumberIntroPageViewModel));
            // Page: マイナンバー受取パスワード画面
            containerRegistry.RegisterForNavigation<MyNumberPasswordPage, MyNumberPasswordPageViewModel>(nameof(MyNumberPasswordPageViewModel));
            // Page: マイナンバースキャン画面
            containerRegistry.RegisterForNavigation<MyNumberScanPage, MyNumberScanPageViewModel>(nameof(MyNumberScanPageViewModel));
            // Page: マイナンバー資格確認画面
            containerRegistry.RegisterForNavigation<MyNumberConfirmPage, MyNumberConfirmPageViewModel>(nameof(MyNumberConfirmPageViewModel));
            // Page: マイナンバー本人確認POP画面 
            containerRegistry.RegisterForNavigation<MyNumberCompletedPage, MyNumberCompletedPopupPageViewModel>(nameof(MyNumberCompletedPopupPageViewModel));

            // Page: 書類詳細(Open)画面
            containerRegistry.RegisterForNavigation<DocumentDetailPage, DocumentDetailPageViewModel>(nameof(DocumentDetailPageViewModel));
            // Page: ワークフロー申請状況(Closed)画面
            containerRegistry.RegisterForNavigation<WorkflowDetailPage, WorkflowDetailPageViewModel>(nameof(WorkflowDetailPageViewModel));

            // Page: 入力者明細
            containerRegistry.RegisterForNavigation<DetailSignersPage, DetailSignersPageViewModel>(nameof(DetailSignersPageViewModel));

            // Page:　封筒メニュー
            containerRegistry.RegisterForNavigation<EnvelopeSubmenuPopupPage, EnvelopeSubmenuPopupPageViewModel>(nameof(EnvelopeSubmenuPopupPageViewModel));

            // Page: コメント投稿画面(署名完了後)
            containerRegistry.RegisterForNavigation<SignerCommentsPage, SignerCommentsPageViewModel>(nameof(SignerCommentsPageViewModel));

            // Page: 署名拒否 ポップアップ
            containerRegistry.RegisterForNavigation<RejectSignPage, RejectSignPageViewModel>(nameof(RejectSignPageViewModel));

            // Page: 署名拒否完了 ポップアップ
            containerRegistry.RegisterForNavigation<SignatureRejectedPopupPage, SignatureRejectedPopupPageViewModel>(nameof(SignatureRejectedPopupPageViewModel));

            // Page: 添付ファイルプレビュー画面
            containerRegistry.RegisterForNavigation<PreviewAttachmentFilePage, PreviewAttachmentFilePageViewModel>(nameof(PreviewAttachmentFilePageViewModel));

            // Page: パスワード再設定画面
            containerRegistry.RegisterForNavigation<ChangePasswordPage, ChangePasswordPageViewModel>(nameof(ChangePasswordPageViewModel));

            // 書類詳細マスタ駅または文書情報リストで「□□□証明書欄に、新たな基盤を登録」をクリック
            containerRegistry.RegisterForNavigation<RegisterImprintPage, RegisterImprintPageViewModel>(nameof(RegisterImprintPageViewModel));
            // Registers by device idiom. The arguments after the key are the desktop view (null
            // here, so no desktop-specific view), then the tablet view, then the phone view. On a
            // tablet the key resolves to RegisterImprintTabletPage, and on a phone to
            // RegisterImprintPage. The view model type stays RegisterImprintPageViewModel in every
            // case.
            containerRegistry.RegisterForNavigationOnIdiom<RegisterImprintPage, RegisterImprintPageViewModel>(nameof(RegisterImprintPageViewModel), null, typeof(RegisterImprintTabletPage), typeof(RegisterImprintPage));

            // Plain registration with no idiom split, so phones and tablets get the same
            // ImprintSelectedPage under the key "ImprintSelectedPageViewModel".
            containerRegistry.RegisterForNavigation<ImprintSelectedPage, ImprintSelectedPageViewModel>(nameof(ImprintSelectedPageViewModel));
            // Same as above for imprint creation: one page type for every device, keyed by
            // "CreationImprintPageViewModel".
            containerRegistry.RegisterForNavigation<CreationImprintPage, CreationImprintPageViewModel>(nameof(CreationImprintPageViewModel));

            // Idiom-based like the imprint registration entry. Desktop is given null, tablets get
            // SelectRegisterImprintTabletPage, and phones get SelectRegisterImprintPage.
            // SelectRegisterImprintPageViewModel backs whichever view is chosen, so both views
            // must bind to the same view model members.
            containerRegistry.RegisterForNavigationOnIdiom<SelectRegisterImprintPage, SelectRegisterImprintPageViewModel>(nameof(SelectRegisterImprintPageViewModel), null, typeof(SelectRegisterImprintTabletPage), typeof(SelectRegisterImprintPage));

            // ・「プレビュー」1画面終了後
            // ・「プレビュー」2画面終了後
            containerRegistry.RegisterForNavigation<PreviewDocumentPage, PreviewDocumentPageViewModel>(nameof(PreviewDocumentPageViewModel));
            // 封筒メニュー＞封筒番号の登録
            // ＞書類一覧＞書類詳細＞封筒情報の【封筒番号を登録する】をタップ
            containerRegistry.RegisterForNavigation<AttachImagePage, AttachImagePageViewModel>(nameof(AttachImagePageViewModel));

            //New Notifications Home
            containerRegistry.RegisterForNavigation<NotificationsPage, NotificationsPageViewModel>(nameof(NotificationsPageViewModel));

            // 画像添付｜複数ファイル
            containerRegistry.RegisterForNavigationOnIdiom<AttachMultipleImagePage, AttachMultipleImagePageViewModel>(nameof(AttachMultipleImagePageViewModel), null, typeof(AttachMultipleImageTabletPage), typeof(AttachMultipleImagePage));

            // Driver's licence verification screen, keyed by
            // "DriverLicenseVerificationPageViewModel". It has no tablet variant, so every device
            // gets the same page.
            containerRegistry.RegisterForNavigation<DriverLicenseVerificationPage, DriverLicenseVerificationPageViewModel>(nameof(DriverLicenseVerificationPageViewModel));

            // Completion popup shown after driver's licence verification, keyed by
            // "DriverLicenseVerificationCompletedPopupPageViewModel". Like the suspend-signing
            // entry, its type name ends in "PopupPage", so the key carries "PopupPageViewModel".
            containerRegistry.RegisterForNavigation<DriverLicenseVerificationCompletedPopupPage, DriverLicenseVerificationCompletedPopupPageViewModel>(nameof(DriverLicenseVerificationCompletedPopupPageViewModel));

            // 資料添付|ファイル選択
            containerRegistry.RegisterForNavigation<AttachMultiFilePage, AttachMultiFilePageViewModel>(nameof(AttachMultiFilePageViewModel));

            //　プランについて
            containerRegistry.RegisterForNavigation<PlanInfoPage, PlanInforPageViewModel>(nameof(PlanInforPageViewModel));

            // Web-View
            containerRegistry.RegisterForNavigation<WebViewPage, WebViewPageViewModel>(nameof(WebViewPageViewModel));
            // The view model here is named CustomWebViewPopupViewModel, not after the page type
            // CustomWebViewPopupPage. The key is therefore "CustomWebViewPopupViewModel", and a
            // key built from the page's name would not match.
            containerRegistry.RegisterForNavigation<CustomWebViewPopupPage, CustomWebViewPopupViewModel>(nameof(CustomWebViewPopupViewModel));

            // Secure Webview
            containerRegistry.RegisterForNavigation<SecureWebViewPage, SecureWebViewPageViewModel>(nameof(SecureWebViewPageViewModel));

            //ローディング
            containerRegistry.RegisterDialog<PageLoadingPage>(nameof(AgreeApp.Views.Page.Loading.LoadingPage));

            //  感謝ポップアップ
            containerRegistry.RegisterForNavigation<ThanksPopup, ThanksPopupViewModel>(nameof(ThanksPopupViewModel));
            // お問い合わせポップアップ
            containerRegistry.RegisterForNavigation<ContactPopup, ContactPopupViewModel>(nameof(ContactPopupViewModel));

            // 再依頼者指定
            containerRegistry.RegisterForNavigation<WorkflowApplyPopup, WorkflowApplyPopupViewModel>(nameof(WorkflowApplyPopupViewModel));

            //　テンプレート作成｜書類確認ダイアログ画面
            containerRegistry.RegisterForNavigation<TemplateDocumentConfirmPage, TemplateDocumentConfirmPageViewModel>(nameof(TemplateDocumentConfirmPageViewModel));

            //　テンプレート作成｜入力者情報入力ダイアログ画面
            containerRegistry.RegisterForNavigation<TemplateInputInformationPage, TemplateInputInformationPageViewModel>(nameof(TemplateInputInformationPageViewModel));

            //　テンプレート作成｜送信者情報入力(dialog)
            containerRegistry.RegisterForNavigation<TemplateSenderInfoPage, TemplateSenderInfoPageViewModel>(nameof(TemplateSenderInfoPageViewModel));

            //　テンプレート作成｜宛先情報入力(dialog)
            containerRegistry.RegisterForNavigation<SettingDestinationInfoPage, SettingDestinationInfoPageViewModel>(nameof(SettingDestinationInfoPageViewModel));

            //　テンプレート作成｜宛先情報追加(承認者編集)
            containerRegistry.RegisterForNavigation<SettingDestinationApproverEditPage, SettingDestinationApproverEditPageViewModel>(nameof(SettingDestinationApproverEditPageViewModel));

            //　テンプレート作成｜宛先情報追加(署名者編集)
            containerRegistry.RegisterForNavigation<SettingDestinationSignerEditPage, SettingDestinationSignerEditPageViewModel>(nameof(SettingDestinationSignerEditPageViewModel));

            //　テンプレート作成｜宛先情報追加(閲覧者編集)
            containerRegistry.RegisterForNavigation<SettingDestinationReceiverEditPage, SettingDestinationReceiverEditPageViewModel>(nameof(SettingDestinationReceiverEditPageViewModel));

            //　テンプレート作成｜文書プレビュー
            containerRegistry.RegisterForNavigation<TemplatePreviewPage, TemplatePreviewPageViewModel>(nameof(TemplatePreviewPageViewModel));

            //　テンプレート作成｜署名・捺印欄の確認
            containerRegistry.RegisterForNavigation<TemplateConfirmSignaturePositionPage, TemplateConfirmSignaturePositionPageViewModel>(nameof(TemplateConfirmSignaturePositionPageViewModel));
            //　テンプレート作成｜署名・捺印欄の入力
            containerRegistry.RegisterForNavigation<TemplateConfirmSignaturePositionInputPage, TemplateConfirmSignaturePositionInputPageViewModel>(nameof(TemplateConfirmSignaturePositionInputPageViewModel));
            //　テンプレート作成｜送付前の最終確認
            containerRegistry.RegisterForNavigation<TemplateConfirmationBeforeSendingPage, TemplateConfirmationBeforeSendingPageViewModel>(nameof(TemplateConfirmationBeforeSendingPageViewModel));
            //　テンプレート作成｜送信者情報入力
            containerRegistry.RegisterForNavigation<TemplateSenderInfoEditPage, TemplateSenderInfoEditPageViewModel>(nameof(TemplateSenderInfoEditPageViewModel));
            //　テンプレート作成｜入力者情報入力
            containerRegistry.RegisterForNavigation<TemplateInputInformationEditPage, TemplateInputInformationEditPageViewModel>(nameof(TemplateInputInformationEditPageViewModel));
            //　テンプレート作成｜書類確認
            containerRegistry.RegisterForNavigation<TemplateDocumentConfirmEditPage, TemplateDocumentConfirmEditPageViewModel>(nameof(TemplateDocumentConfirmEditPageViewModel));
            //　テンプレート作成｜完了ポップアップ
            containerRegistry.RegisterForNavigation<TemplateCompletePopup, TemplateCompletePopupViewModel>(nameof(TemplateCompletePopupViewModel));
            //　テンプレート作成｜宛先情報入力
            containerRegistry.RegisterForNavigation<SettingDestinationEditPage, SettingDestinationEditPageViewModel>(nameof(SettingDestinationEditPageViewModel));
            //　対面署名ポップアップ
            containerRegistry.RegisterForNavigation<TemplateStartInPersonSigningPopup, TemplateStartInPersonSigningPopupViewModel>(nameof(TemplateStartInPersonSigningPopupViewModel));
            //　書類 保存先位置
            containerRegistry.RegisterForNavigation<DocumentStorageLocationPage, DocumentStorageLocationPageViewModel>(nameof(DocumentStorageLocationPageViewModel));
        }
    }
}
