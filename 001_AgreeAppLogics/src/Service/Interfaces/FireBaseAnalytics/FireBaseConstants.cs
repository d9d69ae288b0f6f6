/*
 * Collects the fixed strings the app hands to Firebase Analytics, in five groups: screen names,
 * button identifiers, event names, parameter values and parameter keys. Every member is a public
 * const string, so its value is copied into the code that uses it at compile time, and a change
 * here reaches that code only after it is rebuilt. The strings are lower snake_case, and anything
 * reading the logged data sees the value, not the member name.
 */
namespace AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;

/// <summary>
/// Only const members are declared, so no state is held and reads go through the class name without
/// an instance.
/// </summary>
public class FireBaseConstants
{
    // Screen names
    public const string SplashScreen = "splash_screen";
    /// <summary>
    /// Member names and values don't always line up: AllDocumentsScreen is "documents_screen" and
    /// BiometricsSettingsScreen is "biometric_settings_screen", so search by value when matching
    /// logged screens to code.
    /// </summary>
    public const string LoginScreen = "login_screen";
    public const string AllDocumentsScreen = "documents_screen";
    public const string RequestTemplatesScreen = "request_templates_screen";
    public const string MenuScreen = "menu_screen";
    public const string DocumentSearchScreen = "document_search_screen";
    public const string DocumentDetailScreen = "document_detail_screen";
    public const string PreviewScreen = "preview_screen";
    public const string MyNumberConfirmScreen = "my_number_confirm_screen";
    public const string ReviewScreen = "review_screen";
    public const string ProfileScreen = "profile_screen";
    public const string EditProfileScreen = "edit_profile_screen";
    public const string ChangePasswordScreen = "change_password_screen";
    public const string SealsScreen = "seals_screen";
    public const string DeleteAccountScreen = "delete_account_screen";
    public const string PlanInfoScreen = "plan_info_screen";
    public const string SettingsScreen = "settings_screen";
    public const string LanguageSettingsScreen = "language_settings_screen";
    public const string BiometricsSettingsScreen = "biometric_settings_screen";
    public const string DriverLicenseVerificationScreen = "driver_license_screen";

    // Buttons
    public const string BannerMenu = "banner_menu";
    public const string ButtonRegister = "button_register";
    public const string ButtonGoToLogin = "button_goto_login";
    public const string ButtonForgotPass = "button_forgot_pass";
    public const string ButtonMaintainanceInfo = "button_maintenance_info";
    public const string ButtonCreateSeal = "button_create_seal";
    public const string ButtonDocsAll = "button_docs_all";
    public const string ButtonDocsActionRequired = "button_docs_action_required";
    public const string ButtonDocsRequesting = "button_docs_requesting";
    public const string ButtonDocsDone = "button_docs_done";
    /// <summary>
    /// ButtonDocsCancel carries "button_docs_suspended"; renaming the member leaves the logged
    /// string as it is, while editing the value changes it.
    /// </summary>
    public const string ButtonDocsCancel = "button_docs_suspended";
    public const string SelectDoc = "select_doc";
    public const string ButtonSearch = "button_search";
    public const string ButtonProfile = "button_profile";
    public const string ButtonPlanInfo = "button_plan_info";
    public const string ButtonSettings = "button_settings";
    public const string ButtonClose = "button_close";
    public const string ButtonSign = "button_sign";
    public const string ButtonSend = "button_send";
    public const string ButtonSignWithMyNumber = "button_sign_with_my_number";
    public const string ButtonChangeSigner = "button_change_signer";
    public const string ButtonView = "button_view";
    public const string ButtonRequestAgain = "button_request_again";
    public const string ButtonSignLater = "button_sign_later";
    public const string ButtonFullScreen = "button_fullscreen";
    public const string ButtonChecklist = "button_checklist";
    public const string ButtonExecuteSign = "button_execute_sign";
    public const string ButtonAgreeInvisibledSign = "button_agree_invisible_sign";
    public const string ButtonNext = "button_next";
    public const string ButtonIssueCertificateAndSign = "button_issue_certificate_and_sign";
    public const string ButtonYes = "button_yes";
    public const string ButtonNo = "button_no";
    public const string ButtonUrl = "button_url";
    public const string ButtonViewSignatures = "button_view_signatures";
    public const string ButtonChangePass = "button_change_pass";
    /// <summary>
    /// The seal buttons use the generic values "button_default" and "button_delete", with no seal
    /// word in the string.
    /// </summary>
    public const string ButtonDefaultSeal = "button_default";
    public const string ButtonDeleteSeal = "button_delete";
    public const string ButtonDeleteAccount = "button_delete_account";
    public const string ButtonStopUsingApp = "button_stop_using_app";
    public const string ButtonConfirmDeleteAccount = "button_confirm_delete_account";
    public const string ButtonCancelDeleteAccount = "button_cancel_delete_account";
    public const string ButtonConfirmStopUsingApp = "button_confirm_stop_using_app";
    public const string ButtonCancelStopUsingApp = "button_cancel_stop_using_app";
    public const string ButtonChange = "button_change";
    public const string ButtonLanguage = "button_language";
    public const string ButtonBioSettings = "button_bio_settings";
    public const string ButtonPrivacy = "button_privacy";
    public const string ButtonVersion = "button_version";
    public const string ButtonUsageAgreement = "button_usage_agreement";
    public const string ButtonProblemReport = "button_problem_report";
    public const string ButtonHelp = "button_help";
    public const string ButtonHelpCreateTemplateGuide = "button_help_create_template_guide";
    public const string ButtonNotice = "button_notice";
    public const string ButtonNewFeatures = "button_new_features";
    public const string ButtonLogout = "button_logout";
    public const string ButtonNoticeOfDriverLicenseCapturing = "button_noice_of_driver_license_capturing";

    /// <summary>
    /// The Ver2 set is a separate group of document filter names with its own suffix, next to the
    /// ButtonDocs* set above; which member a caller picks decides which string is sent.
    /// </summary>
    public const string ButtonDocsAllVer2 = "button_docs_all_ver2";
    public const string ButtonDocsActionRequiredVer2 = "button_docs_action_required_ver2";
    public const string ButtonDocsWaitingVer2 = "button_docs_waiting_ver2";
    public const string ButtonDocsExpiredVer2 = "button_docs_expired_ver2";
    public const string ButtonDocsEndedVer2 = "button_docs_ended_ver2";
    // Analytics events
    public const string LoginEvent = "login";
    /// <summary>
    /// "login", "share" and "screen_view" match Firebase's predefined event names, while
    /// user_action, create_seal and delete_seal are names of the app's own.
    /// </summary>
    public const string ShareEvent = "share";
    public const string ScreenViewEvent = "screen_view";
    public const string UserActionEvent = "user_action";
    public const string CreateSealEvent = "create_seal";
    public const string DeleteSealEvent = "delete_seal";

    // Custom parameters
    public const string LoginNormal = "normal";
    public const string LoginBiometrics = "biometrics";
    public const string HandSeal = "hand_seal";
    public const string TextSeal = "text_seal";
    public const string CameraSeal = "camera_seal";
    public const string ImageSeal = "image_seal";
    public const string Document = "document";
    public const string Url = "url";
    public const string PlanInfo = "plan_info";
    public const string UserNameUpdated = "user_name_updated";
    public const string DivisionUpdated = "division_updated";
    public const string RoleUpdated = "role_updated";
    /// <summary>
    /// BiometricsSettings holds "bio_enabled", the same string as BioEnabledKey below, and
    /// LanguageSettings equals SelectedLanguageKey, so either member of each pair yields an
    /// identical string.
    /// </summary>
    public const string BiometricsSettings = "bio_enabled";
    public const string LanguageSettings = "selected_language";
    /// <summary>
    /// Two-letter ISO 639-1 language codes.
    /// </summary>
    public const string Japanese = "ja";
    public const string English = "en";
    /// <summary>
    /// These are the text "true" and "false", not booleans, so they must be passed and compared as
    /// strings.
    /// </summary>
    public const string BiometricsEnabled = "true";
    public const string BiometricsDisabled = "false";

    // Custom parameter keys
    public const string ScreenNameKey = "screen_name";
    /// <summary>
    /// MethodKey, ContentTypeKey, ItemIdKey and ScreenNameKey use Firebase's standard parameter
    /// names (method, content_type, item_id, screen_name); origin, delete_count, bio_enabled and
    /// selected_language are custom keys.
    /// </summary>
    public const string OriginKey = "origin";
    public const string MethodKey = "method";
    public const string DeleteCountKey = "delete_count";
    public const string ContentTypeKey = "content_type";
    public const string ItemIdKey = "item_id";
    public const string BioEnabledKey = "bio_enabled";
    public const string SelectedLanguageKey = "selected_language";
}
