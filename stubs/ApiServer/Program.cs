// Stand-in for the e-signature service's REST API (https://sp.contracts.example/agree-api, which the app replaces by
// AGREE_API_ROOT) and for the news JSON that NotificationsService fetches. Serves every Refit path of AgreeApp.Logics
// under /v0/api (/v1/api for ISubContextRootServerApi) from an in-memory state loaded from the seed file, plus
// /files/json/information_app[_en].json, /files/documents/{id}.pdf and /files/reports/{id}.pdf (download URLs) and
// GET /_state (the state, for tests).
// Start: dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080 --seed stubs/ApiServer/sample-seed.json
using System.Globalization;
using System.Reflection;
using System.Text;
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.ApiDefinitions.ChangePassword;
using AgreeApp.Logics.ApiDefinitions.Contract;
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.ApiDefinitions.MyNumber;
using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.ApiDefinitions.SamlAuthentication;
using AgreeApp.Logics.ApiDefinitions.Signatures;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.ApiDefinitions.Verification;
using AgreeApp.Logics.ApiDefinitions.Workflow;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Service.Interfaces.Notifications;
using AgreeApp.Logics.Util;
using ApiServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LoginResult = AgreeApp.Logics.ApiDefinitions.Authentication.Result;
using RegistResult = AgreeApp.Logics.ApiDefinitions.Template.Result;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var S = State.Load(builder.Configuration["seed"] ?? throw new ArgumentException("--seed <file> is required"));
var app = builder.Build();
var sp = app.MapGroup("/v0/api/sp");

#region Authentication
Post(sp, "/user/login", c =>
{
    var r = c.Req<LoginRequest>();
    User u;
    if (!string.IsNullOrEmpty(r.SamlToken))
    {
        u = S.Users.FirstOrDefault(x => x.SamlToken == r.SamlToken) ?? throw new ApiError("1214", "SAML authentication failed.");
        u.SamlToken = null;
    }
    else
    {
        u = S.UserByLogin(r.Email);
        if (u == null || u.Password != r.Password) throw new ApiError("11", "The login ID or password is incorrect.");
        if (u.TwoFactor && string.IsNullOrEmpty(r.TwoFactorAuthCode))
            return new LoginReponse { Result = new LoginResult { UserId = u.UserId, IsTwoFactorAuth = IsTwoFactorAuth.Required } };
        if (u.TwoFactor && r.TwoFactorAuthCode != u.TwoFactorCode) throw new ApiError("12", "The authentication code is incorrect.");
    }
    var s = S.NewSession(u);
    return new LoginReponse { Result = new LoginResult {
        AccessToken = s.AccessToken, RefreshToken = s.RefreshToken, ExpirationDate = s.Expires, UserId = u.UserId, NameNm = u.Name, PlanId = u.PlanId,
        PlanName = S.Plans.FirstOrDefault(p => p.Id == u.PlanId)?.PlanName, TimeZone = u.TimeZone,
        IsAuthEmail = u.EmailVerified ? IsAuthEmail.Authenticated : IsAuthEmail.Unauthenticated,
        IsAutoLinkDocument = u.AutoLinkDocument ? IsAutoLinkDocument.AutomaticStorageOn : IsAutoLinkDocument.AutomaticStorageOff,
        IsSyncedDocuments = u.DocumentsSynced ? IsSyncDocument.Synced : IsSyncDocument.NotSynced,
        PasswordExpired = u.PasswordExpired ? PasswordExpired.Expired : PasswordExpired.NotExpired,
        IsDeletableAccount = u.Deletable ? IsDeletableAccount.Yes : IsDeletableAccount.No, IsTwoFactorAuth = IsTwoFactorAuth.NotRequired } };
}, auth: false);

Post(sp, "/user/refreshToken", c =>
{
    var old = S.Sessions.FirstOrDefault(x => x.RefreshToken == c.Str("refresh_token"));
    var u = old == null || old.RefreshExpires < DateTime.Now ? null : S.UserById(old.UserId);
    if (u == null) throw new ApiError("21", "The session has expired. Please log in again.");
    S.Sessions.Remove(old);
    var s = S.NewSession(u);
    return new RefreshTokenResponse { Result = new RefreshTokenResult { UserId = u.UserId, AccessToken = s.AccessToken, ExpirationDate = s.Expires, RefreshToken = s.RefreshToken } };
}, auth: false);

Post(sp, "/user/logout", c => { S.Sessions.Remove(c.Session); return new UserLogoutResponse(); });

Post(sp, "/device/register", c =>
{
    var token = c.Str("device_token");
    var d = S.Devices.FirstOrDefault(x => x.UserId == c.User.UserId && x.Token == token);
    if (d == null) S.Devices.Add(d = new PushDevice { Id = S.NewId(), UserId = c.User.UserId, Token = token });
    return new RegisterDeviceTokenReponse { Result = new ResultDeviceTokenReponse { DeviceId = d.Id } };
});

Post(sp, "/device/delete", c =>
{
    if (S.Devices.RemoveAll(x => x.Id == c.Str("device_id") && x.UserId == c.User.UserId) == 0) throw NotFound("device");
    return new DeleteDeviceTokenReponse();
});

Post(sp, "/version/get", c =>
{
    var r = c.Req<SpVersionGetRequest>();
    return new SpVersionGetResponse { Result = new SpVersionGetResult { VersionList = S.Versions.Where(v => v.Platform == null || v.Platform == r.Type)
        .Select(v => new SpVersionInfo { Version = v.Version, IsRequired = v.Required ? IsNewVersionRequired.Required : IsNewVersionRequired.Optional }).ToList() } };
}, auth: false);

Post(sp, "/saml/authRequest", c =>
{
    var u = S.UserByLogin(c.Req<SamlAuthRequest>().LoginId);
    if (u is not { Saml: true }) throw new ApiError("1214", "SAML authentication is not set up for this login ID.");
    u.SamlToken = State.NewToken();
    return new SamlAuthResponse { Result = new SamlAuthInfomation { SamlToken = u.SamlToken, LoginUrl = $"{c.Root}/saml/login?login_id={Uri.EscapeDataString(u.LoginId)}" } };
}, auth: false);
#endregion

#region Password and e-mail verification
Post(sp, "/password/reset", c =>
{
    var r = c.Req<ForgotPassResetRequest>();
    if (c.Str("access_token") != null) c.Authenticate();
    var u = S.UserByLogin(r.Email) ?? throw NotFound("login ID");
    if (c.User != null && c.User != u) throw Denied();
    var reset = new PasswordReset { LoginId = u.LoginId, Token = State.NewToken(), SendMail = r.IsSendMail == IsSendMail.SendMail };
    S.PasswordResets.Add(reset);
    return new ForgotPassResetResponse { Result = new ForgotPassResetResult { Token = reset.Token } };
}, auth: false);

Post(sp, "/password/change", c =>
{
    var r = c.Req<ForgotPassChangeRequest>();
    var reset = S.PasswordResets.FirstOrDefault(x => !x.Used && x.Token == r.Token && x.CreatedAt.AddDays(1) > DateTime.Now);
    var u = reset == null ? null : S.UserByLogin(reset.LoginId) ?? throw NotFound("login ID");
    if (u == null) throw new ApiError("37", "The password reset link is invalid or has expired.");
    if ((r.Password ?? "").Length < 8) throw Bad("password (at least 8 characters)");
    (u.Password, u.PasswordExpired, reset.Used) = (r.Password, false, true);
    return new ForgotPassChangeResponse();
}, auth: false);

Post(sp, "/authmail/send", c => { c.User.EmailToken = State.NewToken(); return new MailSendResponse { Result = new MailSendResult() }; });

Post(sp, "/authmail/complete", c =>
{
    var r = c.Req<MailVerificationRequest>();
    var u = S.UserByLogin(r.UserName);
    if (u?.EmailToken == null || u.EmailToken != r.VerificationToken) throw new ApiError("37", "The verification link is invalid or has expired.");
    (u.EmailVerified, u.EmailToken) = (true, null);
    return new MailVerificationResponse { Result = new MailVerificationResult() };
}, auth: false);
#endregion

#region Users and imprints
Post(sp, "/user/search", c =>
{
    var r = c.Req<UserSearchRequest>();
    var roles = r.RoleList?.Select(x => x.Role).ToList() ?? [];
    var list = S.Users.Where(u => u.Company == c.User.Company && (string.IsNullOrEmpty(r.UserId) || u.UserId == r.UserId)
        && (r.IsCertification != IsCertification.Specified || u.Certified) && (roles.Count == 0 || roles.Contains(u.Role))
        && (r.IsSigner != IsSigner.Specify || u.Role is UserRole.ManagerAndSigner or UserRole.DocsManagerAndSigner or UserRole.Signer));
    return new UserSearchResponse { Result = new UserSearchResult { ListUsers = list.Select(u => new UserInfo { UserId = u.UserId, Division = u.Department, Name = u.Name,
        Role = u.Role, RoleName = u.Role.ToString(), Email = u.Email, PinCode = u.PinCode, UserGroup = u.UserGroup, OrganizeName = u.Company, Remarks = u.Remarks }).ToList() } };
});

Post(sp, "/user/update2", c =>
{
    var r = c.Req<UserUpdateRequest>();
    var u = Managed(c, r.UserId);
    if (r.Name != null) u.Name = string.IsNullOrWhiteSpace(r.Name) ? throw Bad("name_nm") : r.Name;
    u.Department = r.Division ?? u.Department;
    u.Role = r.Role ?? u.Role;
    u.SpAvailable = r.SmartPhoneAvailability is { } a ? a == SmartPhoneAvailability.Available : u.SpAvailable;
    return new UserUpdateResponse { Result = new UserUpdate { UserId = u.UserId, Division = u.Department, Name = u.Name, Role = u.Role, Email = u.Email, PinCode = u.PinCode, UserGroup = u.UserGroup } };
});

Post(sp, "/user/authPinCode", c => new UserAuthPinCodeResponse { Result = new() {
    Result = c.User.PinCode != null && c.Req<UserAuthPinCodeRequest>().PinCode == c.User.PinCode ? AuthPinCodeResult.Valid : AuthPinCodeResult.Invalid } });

Post(sp, "/user/delete", c => { S.RemoveUser(Managed(c, c.Req<UserDeleteRequest>().UserId)); return new UserDeleteResponse(); });

Post(sp, "/account/delete", c =>
{
    if (!c.User.Deletable) throw Denied();
    S.RemoveUser(c.User);
    return new AccountDeleteResponse();
});

Post(sp, "/signature/get", c =>
{
    var data = c.Req<GetSignatureRequest>().IncludingData == SignatureIncludingData.Include;
    return new GetSignatureResponse { Result = new SignatureListResult { SignatureInfo = S.Imprints.Where(i => i.UserId == c.User.UserId)
        .Select(i => new SignatureResult { Id = i.Id, FileName = i.FileName, SignatureData = data ? i.Data : null }).ToList() } };
});

Post(sp, "/signature/register", c =>
{
    var r = c.Req<SignatureRegisterRequest>();
    var bytes = Base64(r.SignatureData) ?? throw Bad("signature_data");
    if (bytes.Length > S.Settings.MaxImprintBytes) throw new ApiError("15", "The image is too large.");
    if (S.Imprints.Count(i => i.UserId == c.User.UserId) >= S.Settings.MaxImprints) throw new ApiError("62", "No more imprints can be registered.");
    var imprint = new Imprint { Id = S.NewId(), UserId = c.User.UserId, FileName = r.FileName ?? "imprint.png", Data = r.SignatureData };
    S.Imprints.Add(imprint);
    return new SignatureRegisterReponse { Result = new SignatureRegisterResult { SignatureId = imprint.Id } };
});

Post(sp, "/signature/delete", c =>
{
    if (S.Imprints.RemoveAll(i => i.Id == c.Req<DeleteSignatureRequest>().SignatureId && i.UserId == c.User.UserId) == 0) throw NotFound("imprint");
    return new DeleteSignatureResponse();
});
#endregion

#region Search
Post(sp, "/envelope/search2", c =>
{
    var r = c.Req<EnvelopeSearchRequest>();
    var n = (int?)r.CreatedFrom ?? 0;
    var from = r.CreatedFrom == null ? DateTime.MinValue
        : r.CreatedFromUnit switch { CreatedAtFromUnit.Month => DateTime.Now.AddMonths(-n), CreatedAtFromUnit.Year => DateTime.Now.AddYears(-n), _ => DateTime.Now.AddDays(-n) };
    var hits = S.Visible(c.User).Where(e => (r.Status == null || S.StateFor(e, c.User) == r.Status) && e.CreatedAt >= from
        && (string.IsNullOrEmpty(r.EnvelopeName) || e.Documents.Select(d => d.Name).Append(e.Name).Any(x => x?.Contains(r.EnvelopeName, StringComparison.OrdinalIgnoreCase) == true))
        && (string.IsNullOrEmpty(r.EnvelopeId) || e.Id == r.EnvelopeId) && (string.IsNullOrEmpty(r.DocumentId) || e.Documents.Any(d => d.Id == r.DocumentId))
        && (r.IsInpersonSignature == null || e.InPerson == (r.IsInpersonSignature == IsInpersonSignature.Yes))).OrderByDescending(e => e.CreatedAt).ToList();
    var list = r.SearchType == SearchType.GetCountInfo ? [] : Page(hits, r.Page, r.PerPage).Select(e =>
    {
        var d = e.Documents.FirstOrDefault();
        var mine = e.Signers.FirstOrDefault(s => S.Owns(c.User, s));
        return new EnvelopeSearch { EnvelopeId = e.Id, DocumentId = d?.Id, DocumentInfosId = d?.InfosId, ControlNumber = d?.ControlNumber, EnvelopeName = e.Name ?? d?.Name,
            Status = S.StateFor(e, c.User), EnvelopeStatus = e.Status >= EnvelopeFlowStatus.Deleted ? (EnvelopeSearchStatus)(int)e.Status : null,
            CreatedAt = e.CreatedAt, CreatedBy = e.SenderId, CreateByName = S.NameOf(e.SenderId, e.SenderName), CreateByOrganize = S.OrganizeOf(e.SenderId, null),
            IsExpired = e.ExpiresAt < DateTime.Now ? IsExpiration.Expired : IsExpiration.NotExpired, SignType = e.SignType, WorkflowId = e.Workflow?.Id,
            WorkflowToken = e.Workflow?.Hierarchies.SelectMany(h => h).FirstOrDefault(a => a.UserId == c.User.UserId)?.Token,
            IsDriversLicenseFormatCheckLimitOrver = mine?.LicenseErrors >= S.Settings.LicenseCheckLimit ? IsDriverLicenseCheckLimitOver.Yes : IsDriverLicenseCheckLimitOver.No,
            IsManaged = e.Managed ? IsManaged.Yes : IsManaged.No };
    }).ToList();
    return new EnvelopeSearchResponse { Result = new EnvelopeSearchResult { EnvelopeSearchInfo = list, Count = hits.Count } };
});

Post(app.MapGroup("/v1/api/sp"), "/contract/search", c =>
{
    var r = c.Req<ContractSearchRequest>();
    var states = c.Body["status"]?.ToObject<List<ContractState>>(Json.Serializer) ?? [];
    var word = c.Str("freeword");
    // A contract is an envelope (the web's /contracts/{uuid}); single documents are not listed.
    var hits = S.Visible(c.User).Where(e => e.Id is not "").Select(e => (e, st: S.ContractStateFor(e, c.User))).Where(x => (states.Count == 0 || states.Contains(x.st))
        && (string.IsNullOrEmpty(word) || x.e.Name?.Contains(word, StringComparison.OrdinalIgnoreCase) == true)).OrderByDescending(x => x.e.CreatedAt).ToList();
    var list = r.SearchType == SearchType.GetCountInfo ? [] : Page(hits, r.Page, r.PerPage).Select(x =>
    {
        var s = S.InTurn(x.e).FirstOrDefault();
        var a = S.CurrentSteps(x.e).FirstOrDefault(a => a.Status == WorkflowApplyStatus.ApprovalRequired);
        return new ContractSearch { UUID = x.e.Id, Status = x.st, ContractNumber = x.e.Documents.FirstOrDefault()?.ControlNumber, EnvelopeName = x.e.Name,
            AssigneeName = s != null ? S.NameOf(s.UserId, s.Name) : S.NameOf(a?.UserId, null), AssigneeOrganize = s != null ? S.OrganizeOf(s.UserId, s.Organize) : S.OrganizeOf(a?.UserId, null),
            TransitionUrl = $"{c.Root}/contracts/{x.e.Id}", SentAt = x.e.CreatedAt };
    }).ToList();
    return new ContractSearchResponse { Result = new ContractSearchResult { ContractList = list, Count = hits.Count } };
});

// The path as 001's contract API declares it.
var transLoginPath = typeof(IContractApiLegacy).GetMethod(nameof(IContractApiLegacy.GenerateTransLoginUrl))!.GetCustomAttribute<Refit.PostAttribute>()!.Path;
Post(app.MapGroup("/v0/api"), transLoginPath, c => new TransLoginUrlResponse { Result = new TransLoginUrlResult {
    TransLoginUrl = $"{c.Root}/transLogin?token={State.NewToken()}&forward_url={Uri.EscapeDataString(c.Req<TransLoginUrlRequest>().ForwardUrl ?? "")}" } });
#endregion

#region Documents
Post(sp, "/document/detail", c =>
{
    var r = c.Req<DocumentDetailRequest>();
    var (e, d) = DocOf(c, r.DocumentInfoId, r.ControlNumber);
    if (r.Operation == OperationType.Edit)
    {
        if (e.SenderId != c.User.UserId) throw Denied();
        d.Name = string.IsNullOrWhiteSpace(r.DocumentName) ? throw Bad("document_name") : r.DocumentName;
    }
    var own = e.Signers.Where(s => S.Owns(c.User, s)).ToList();
    var signers = own.Count > 0 ? own : e.Signers;
    return new DocumentDetailResponse { Result = new DocumentDetailResult { DocumentDetailInfos = signers.Select(s =>
    {
        var sd = s.Docs.FirstOrDefault(x => x.DocumentId == d.Id) ?? new SignerDoc();
        return new DocumentDetailInfo { AccessCode = s.AccessCode, IsSignerChange = s.CanChange, SignatureField = sd.SigningField, IsVerificationUse = sd.Verification,
            IsPayment = s.Payment, IsInvisibledSignature = sd.Invisible, IsConfirmDocument = s.Confirm, WorkflowId = e.Workflow?.Id,
            IsMultiSignPositionDocument = sd.Fields.Any(f => f.FieldType == EnvelopeSignInfoFieldType.AdditionalSignature)
                ? IsMultiSignPositionDocument.MultipleSignaturePosition : IsMultiSignPositionDocument.SingleSignaturePosition };
    }).ToList() } };
});

Post(sp, "/document/status", c =>
{
    var (e, d) = DocOf(c, c.Req<DocumentStatusRequest>().DocumentInfoId);
    return new DocumentStatusResponse { Result = new DocumentStatusResult { Xid = d.Id,
        DocumentStatus = e.Status == EnvelopeFlowStatus.Deleted ? DocumentFlowStatus.Deleted
            : e.Signers.All(s => s.Status == EnvelopeSignerStatus.Signed) ? DocumentFlowStatus.Signed : DocumentFlowStatus.UntilSigaturePositionRegistration,
        SigningInfoDtos = e.Signers.Select(s => new SigningInfoDto { OrderNo = s.OrderNo.ToString(), SignerId = s.Id, DocumentInfoId = d.InfosId, SigningDateTime = s.SignedAt,
            SignedStatus = e.Status == EnvelopeFlowStatus.WorkflowReject ? SignedStatus.WorkflowRejected : EnumHelper.ConvertEnvelopeSignStatusToDocumentSignStatus(s.Status),
            Organize = S.OrganizeOf(s.UserId, s.Organize), Name = S.NameOf(s.UserId, s.Name), Email = S.EmailOf(s.UserId, s.Email),
            DocumentToken = S.SeesTokenOf(c.User, e, s) ? s.Token : null }).ToList() } };
});

Post(sp, "/document/resend", c =>
{
    var r = c.Req<DocumentResendRequest>();
    var (e, _) = DocOf(c, r.DocumentInfoId);
    var s = e.Signers.FirstOrDefault(x => x.Token == r.DocumentToken) ?? throw NotFound("signer");
    if (e.SenderId != c.User.UserId) throw Denied();
    if (!S.InTurn(e).Contains(s)) throw NotNow();
    Replace(s, null, r.Name, r.Organize, r.Email, r.Phone);
    s.ResendCount++;
    return new DocumentResendResponse { Result = new DocumentResendResult { DocumentToken = s.Token } };
});

Post(sp, "/document/signerChange", c =>
{
    var r = c.Req<SignerChangeRequest>();
    var (e, _) = DocOf(c, r.DocumentInfoId);
    var s = e.Signers.FirstOrDefault(x => x.Id == r.SignerId) ?? throw NotFound("signer");
    ChangeSigner(c, e, s, null, r.Name, r.Organize, r.Email, r.Phone);
    return new SignerChangeResponse { Result = new SignerChangeResult { DocumentToken = s.Token } };
});

Post(sp, "/document/updateStatus", c =>
{
    var r = c.Req<UpdateStatusResquest>();
    var (e, _) = DocOf(c, r.DocumentInfosId);
    var s = e.Signers.FirstOrDefault(x => S.Owns(c.User, x)) ?? throw Denied();
    if (r.SignOrderStatus is not (SignedStatus.Unopened or SignedStatus.OpenedButUnsigned) || s.Status >= EnvelopeSignerStatus.Signed) throw Bad("sign_order_status");
    s.Status = r.SignOrderStatus == SignedStatus.Unopened ? EnvelopeSignerStatus.Unopened : EnvelopeSignerStatus.Opened;
    return new UpdateStatusResponse();
});

Post(sp, "/document/getAll", c =>
{
    var r = c.Req<DocumentAllRequest>();
    var (e, d) = DocOf(c, r.DocumentInfoId, r.ControlNumber, r.XId);
    if (r.Operation == OperationDocumentAllType.GetSignedDocument) Completed(e);
    var (data, url) = Pdf(c, d, r.DownloadType);
    return new DocumentAllResponse { Result = new DocumentAllResult { DocumentData = data, DocumentUrl = url } };
});

Post(sp, "/document/getTsPdf", c =>
{
    var r = c.Req<DocumentGetTsPdfRequest>();
    var (e, d) = DocOf(c, r.DocumentInfoId);
    Completed(e);
    var (data, url) = Pdf(c, d, r.DownloadType);
    return new DocumentGetTsPdfResponse { Result = new DocumentGetTsPdfResult { DocumentData = data, DocumentUrl = url } };
});

Post(sp, "/document/getSignerReport", c =>
{
    var r = c.Req<DocumentGetSignerReportRequest>();
    var (e, d) = DocOf(c, r.XId, r.ControlNumber);
    Completed(e);
    var byUrl = r.DownloadType == DownloadType.DownloadUrl;
    return new DocumentGetSignerReportResponse { Result = new DocumentGetSignerReportResult { DocumentUrl = byUrl ? $"{c.Root}/files/reports/{d.InfosId}.pdf" : null,
        DocumentData = byUrl ? null : "data:application/pdf;base64," + Convert.ToBase64String(SignerReport(e, d)) } };
});

Post(sp, "/document/additionalField", c =>
{
    var (e, d) = DocOf(c, c.Req<DocumentAdditionalFieldRequest>().DocumentInfoId);
    var fields = e.Signers.Where(s => S.Owns(c.User, s)).SelectMany(s => s.Docs).Where(x => x.DocumentId == d.Id).SelectMany(x => x.Fields).ToList();
    return new DocumentAdditionalFieldResponse { Result = new DocumentAdditionalFieldResult {
        AdditionalFields = fields.Where(f => f.FieldType is EnvelopeSignInfoFieldType.FreeText or EnvelopeSignInfoFieldType.Date)
            .Select(f => { var t = Conv<FreeTextField>(f); (t.FreeText, t.FontSizeScale) = (f.Comment, f.FontSizeScale ?? 1); return t; }).ToList(),
        CheckBoxFields = fields.Where(f => f.FieldType == EnvelopeSignInfoFieldType.Checkbox).Select(Conv<CheckBoxField>).ToList(),
        AdditionalSignFields = fields.Where(f => f.FieldType == EnvelopeSignInfoFieldType.AdditionalSignature).Select(Conv<AdditionalSignatureField>).ToList(),
        FillTextFields = d.FillFields.Where(f => f.LabelText == null && f.FieldType != EnvelopeSignInfoFieldType.Checkbox)
            .Select(f => { var t = Conv<FillTextField>(f); t.FillText = f.Comment; return t; }).ToList(),
        LabelTextFields = d.FillFields.Where(f => f.LabelText != null).Select(Conv<LabelTextField>).ToList() } };
});

Post(sp, "/document/syncDocument", c =>
{
    foreach (var s in S.Envelopes.SelectMany(e => e.Signers).Where(s => s.UserId == null && S.Owns(c.User, s))) s.UserId = c.User.UserId;
    c.User.DocumentsSynced = true;
    return new DocumentAutoLinkResponse { Result = new DocumentAutoLinkResult() };
});

Post(sp, "/document/sign", c =>
{
    var r = c.Req<DocumentSignetRequest>();
    var (e, d) = DocOf(c, r.DocumentInfoId, r.Xid);
    var s = e.Signers.FirstOrDefault(x => x.Token == r.DocumentToken && (r.SignerId == null || x.Id == r.SignerId)) ?? throw NotFound("signer");
    var sd = Signable(c, e, s).FirstOrDefault(x => x.DocumentId == d.Id) ?? throw Denied();
    var main = Image(c, r.SignImage == SignImageType.UserRegistered ? r.SignatureId : null, r.SignImageData, r.RegisteredImageName ?? r.SignImage.ToString());
    var given = (r.FreeTextFields ?? []).Select(f => (f.Id, f.Comment)).Concat((r.CheckBoxFields ?? []).Select(f => (f.Id, ((int)f.Checked).ToString())))
        .Concat((r.AdditionalSignFields ?? []).Select(f => (f.Id, Image(c, null, f.SignatureImageBytes, null))));
    foreach (var (k, v) in Values(sd, main, given)) sd.Values[k] = v;
    s.VerificationImages.AddRange(r.VerificationImage ?? []);
    S.Signed(e, s);
    return new DocumentSignetResponse();
});
#endregion

#region Envelopes
Post(sp, "/envelope/status", c =>
{
    var e = EnvOf(c, c.Req<EnvelopeStatusRequest>().EnvelopeId);
    return new EnvelopeStatusResponse { Result = new EnvelopeStatusResult { EnvelopeStatus = e.Status,
        EnvelopeDetailDocumentInfoList = e.Documents.Select(d => new EnvelopeDetailDocumentInfo { DocumentName = d.Name, DocumentId = d.Id, DocumentInfoId = d.InfosId, ControlNumber = d.ControlNumber }).ToList(),
        EnvelopeSignerInfoList = e.Signers.Select(s => new EnvelopeSignerInfo { OrderNo = s.OrderNo.ToString(), SignedStatus = s.Status, UserId = s.UserId, EnvelopeSignerId = s.Id,
            Name = S.NameOf(s.UserId, s.Name), OrganizeName = S.OrganizeOf(s.UserId, s.Organize), Email = S.EmailOf(s.UserId, s.Email),
            EnvelopeSignToken = S.SeesTokenOf(c.User, e, s) ? s.Token : null, InPersonAttendantDivisionName = s.AttendantDivision, InPersonAttendantName = s.AttendantName,
            InPersonAttendantEmail = s.AttendantEmail, SigningDateTime = s.SignedAt, SignDueDate = s.DueDate, AccessCode = s.AccessCode, IsSignerChange = s.CanChange,
            IsDriverLicenseCheckUse = s.LicenseCheck ? IsDriverLicenseCheckUse.Required : IsDriverLicenseCheckUse.NoRequired,
            IsDriverLicenseCheckLimitOver = s.LicenseErrors >= S.Settings.LicenseCheckLimit ? IsDriverLicenseCheckLimitOver.Yes : IsDriverLicenseCheckLimitOver.No,
            PaymentType = s.Payment, IsConfirmDocument = s.Confirm, WorkflowId = e.Workflow?.Id, SignType = s.SignType ?? e.SignType, Comment = s.Comment }).ToList() } };
});

Post(sp, "/envelope/signInfo", c =>
{
    var r = c.Req<EnvelopeSignInfoRequest>();
    var (e, s) = SignerOf(c, r.EnvelopeId, r.EnvelopeSignerId, r.EnvelopeSignToken ?? "");
    var result = Conv<EnvelopeSignInfoResult>(e.Options);
    result.EnvelopeSignInfoDtos = s.Docs.Select(sd => (sd, d: e.Documents.FirstOrDefault(d => d.Id == sd.DocumentId))).Where(x => x.d != null).Select(x => new EnvelopeSignInfo {
        DocumentName = x.d.Name, DocumentId = x.d.Id, DocumentInfoId = x.d.InfosId, DocumentType = x.d.Type, IsVerificationUse = x.sd.Verification,
        IsInvisibledSignature = x.sd.Invisible, SigningDateTime = s.SignedAt, SignatureField = x.sd.SigningField, AdditionalSignInfoFields = x.sd.Fields, FillFieldList = x.d.FillFields,
        IsDriverLicenseCheckUse = s.LicenseCheck ? IsDriverLicenseCheckUse.Required : IsDriverLicenseCheckUse.NoRequired,
        IsDriverLicenseChecked = s.LicenseChecked ? IsDriverLicenseChecked.Completed : IsDriverLicenseChecked.Incomplete }).ToList();
    return new EnvelopeSignInfoResponse { Result = result };
});

Post(sp, "/envelope/sign", c =>
{
    var r = c.Req<EnvelopeSignRequest>();
    var (e, s) = SignerOf(c, r.EnvelopeId, r.EnvelopeSignerId, r.EnvelopeSignToken ?? "");
    var values = Signable(c, e, s).Select(sd =>
    {
        var x = r.EnvelopeSignRequestDocumentInfo?.FirstOrDefault(i => i.DocumentId == sd.DocumentId) ?? throw Bad($"document_list ({sd.DocumentId})");
        var images = (x.SignatureList ?? []).Select(i => (id: i.AdditionalSignatureId, v: Image(c, i.SignatureId, i.SignImageData, i.SignImageType.ToString()))).ToList();
        var given = images.Concat((x.FreeTextFields ?? []).Select(f => (f.Id, f.Comment))).Concat((x.DateFields ?? []).Select(f => (f.Id, f.Comment)))
            .Concat((x.CheckBoxFields ?? []).Select(f => (f.Id, ((int)f.Checked).ToString())));
        return (sd, vals: Values(sd, images.FirstOrDefault(i => string.IsNullOrEmpty(i.id)).v, given));
    }).ToList();
    var folders = r.IsNotStore == IsAllowNotStoreDocument.Yes ? [] : (r.FolderList ?? []).Select(f => S.Folders.Any(x => x.FolderId == f.Id) ? f.Id : throw NotFound("folder")).ToList();
    foreach (var (sd, vals) in values) foreach (var (k, v) in vals) sd.Values[k] = v;
    e.FolderIds.AddRange(folders.Except(e.FolderIds));
    (s.NotStore, s.CopyEmail, s.CopySms) = (r.IsNotStore == IsAllowNotStoreDocument.Yes, r.InPersonSignerEmail, r.InPersonSignerSms);
    s.Attachments.AddRange((r.AttachmentFileList ?? []).Select(a => new Attachment { Id = S.NewId(), FileName = a.FileName, Data = a.FileData }));
    s.VerificationImages.AddRange((r.EnvelopeSignRequestDocumentInfo ?? []).SelectMany(x => x.VerificationImage ?? []));
    S.Signed(e, s);
    return new EnvelopeSignResponse();
});

Post(sp, "/envelope/rejectSign", c =>
{
    var r = c.Req<EnvelopeRejectSignRequest>();
    var (e, s) = SignerOf(c, r.EnvelopeId, r.EnvelopeSignerId, r.EnvelopeSignToken ?? "");
    if (!S.InTurn(e).Contains(s)) throw NotNow();
    (s.Status, e.Status) = (EnvelopeSignerStatus.Rejected, EnvelopeFlowStatus.SignerDeclines);
    if (!string.IsNullOrEmpty(r.Comment))
        e.Comments.Add(new Comment { Type = EnvelopeCommentSearchType.DeclineComments, SignerId = s.Id, Name = S.NameOf(s.UserId, s.Name), Organize = S.OrganizeOf(s.UserId, s.Organize), Text = r.Comment });
    return new EnvelopeRejectSignResponse();
});

Post(sp, "/envelope/resend", c =>
{
    var r = c.Req<EnvelopeResendRequest>();
    var (e, s) = SignerOf(c, r.EnvelopeId, r.EnvelopeSignerId, r.EnvelopeSignToken);
    if (e.SenderId != c.User.UserId) throw Denied();
    if (!S.InTurn(e).Contains(s)) throw NotNow();
    s.ResendCount++;
    return new EnvelopeResendResponse { Result = new EnvelopeResendResult() };
});

Post(sp, "/envelope/signerChange", c =>
{
    var r = c.Req<EnvelopeSignerChangeRequest>();
    var (e, s) = SignerOf(c, r.EnvelopeId, r.EnvelopeSignerId, r.EnvelopeSignToken ?? "");
    ChangeSigner(c, e, s, r.SignerId, r.Name, r.Organize, r.Email, r.Phone);
    s.Comment = r.Comment ?? s.Comment;
    return new EnvelopeSignerChangeResponse { Result = new EnvelopeSignerChangeResult() };
});

Post(sp, "/envelope/updateSignStatus", c =>
{
    var r = c.Req<EnvelopeUpdateStatusResquest>();
    var (_, s) = SignerOf(c, r.EnvelopeId, r.EnvelopeSignerId, r.EnvelopeSignToken ?? "");
    if (r.SignStatus is not (EnvelopeSignerStatus.Unopened or EnvelopeSignerStatus.Opened) || s.Status >= EnvelopeSignerStatus.Signed) throw Bad("sign_status");
    s.Status = r.SignStatus;
    return new EnvelopeUpdateStatusResponse();
});

Post(sp, "/envelope/comment/search", c =>
{
    var r = c.Req<EnvelopeSignerCommentRequest>();
    var (e, s) = SignerOf(c, r.EnvelopeId, r.EnvelopeSignerId, r.EnvelopeSignToken ?? "");
    var type = r.SearchType ?? EnvelopeCommentSearchType.CommentsForSigner;
    var list = e.Comments.Where(x => x.Type == type && (type == EnvelopeCommentSearchType.DeclineComments || x.SignerId == null || x.SignerId == s.Id))
        .Select(x => new EnvelopeSignerCommentDetail { Name = x.Name, OrganizeName = x.Organize, Comment = x.Text }).ToList();
    if (type == EnvelopeCommentSearchType.CommentsForSigner && !string.IsNullOrEmpty(s.Comment))
        list.Insert(0, new EnvelopeSignerCommentDetail { Name = S.NameOf(e.SenderId, e.SenderName), OrganizeName = S.OrganizeOf(e.SenderId, null), Comment = s.Comment });
    return new EnvelopeSignerCommentResponse { Result = new EnvelopeSignerCommentResult { CommentsList = list } };
});

Post(sp, "/envelope/signerAttachment/get", c =>
{
    var e = EnvOf(c, c.Req<EnvelopeSignerAttachmentRequest>().EnvelopeId);
    return new EnvelopeSignerAttachmentResponse { Result = new EnvelopeSignerAttachmentResult { SignerAttachmentList = e.Signers.Where(s => s.Attachments.Count > 0)
        .Select(s => new SignerAttachment { EnvelopeSignerId = s.Id, Name = S.NameOf(s.UserId, s.Name), OrganizeName = S.OrganizeOf(s.UserId, s.Organize),
            Email = S.EmailOf(s.UserId, s.Email), Phone = s.Phone, AttachmentFileList = s.Attachments.Select(a => new AttachmentFileInfo { EnvelopeSignerAttachmentInfoId = a.Id, FileName = a.FileName }).ToList() }).ToList() } };
});

Post(sp, "/envelope/signerAttachment/getFileData", c =>
{
    var r = c.Req<EnvelopeFileDataSignerAttachmentRequest>();
    var a = EnvOf(c, r.EnvelopeId).Signers.Where(s => s.Id == r.EnvelopeSignerId).SelectMany(s => s.Attachments)
        .FirstOrDefault(a => a.Id == r.EnvelopeSignerAttachmentInfoId) ?? throw NotFound("attachment");
    return new EnvelopeFileDataSignerAttachmentResponse { Result = new EnvelopeFileDataSignerAttachmentResult { FileData = a.Data } };
});

Post(sp, "/envelope/licenseFormatCheck", c =>
{
    var r = c.Req<EnvelopeLicenseFormatCheckRequest>();
    var (_, s) = SignerOf(c, r.EnvelopeId, r.EnvelopeSignerId, r.EnvelopeSignToken ?? "");
    if (!s.LicenseCheck) throw NotNow();
    var over = s.LicenseErrors >= S.Settings.LicenseCheckLimit;
    // Only a JPEG or PNG image (by its first bytes) passes the format check.
    var ok = !over && r.SurfaceType != null && Base64(r.ImageData) is [0xFF, 0xD8, 0xFF, ..] or [0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, ..];
    // The licence is checked once its front and then its back pass; a failed side leaves it unchecked.
    s.LicenseChecked = ok && r.SurfaceType == DriverLicenseSurfaceType.Back && s.LicenseFrontPassed;
    s.LicenseFrontPassed = ok && r.SurfaceType == DriverLicenseSurfaceType.Front;
    if (!ok && !over) s.LicenseErrors++;
    return new EnvelopeLicenseFormatCheckResponse { Result = new EnvelopeLicenseFormatCheckResult { ErrorCount = s.LicenseErrors,
        IsOk = ok ? IsDriverLicenseChecked.Completed : IsDriverLicenseChecked.Incomplete,
        IsLimitOver = s.LicenseErrors >= S.Settings.LicenseCheckLimit ? IsDriverLicenseCheckLimitOver.Yes : IsDriverLicenseCheckLimitOver.No } };
});
#endregion

#region Individual-number card
Post(sp, "/mynumber/registrationReady", c =>
{
    var r = c.Req<MyNumberRegistrationReadyRequest>();
    var (e, d) = DocOf(c, r.DocumentInfoId);
    var s = e.Signers.FirstOrDefault(x => x.Id == r.EnvelopeSignerId) ?? throw NotFound("signer");
    Signable(c, e, s);
    if (d.Type != DocumentType.MyNumber && (s.SignType ?? e.SignType) != SignType.MyNumber) throw NotNow();
    if (string.IsNullOrEmpty(r.Pk)) throw Bad("pk");
    var order = new MyNumberOrder { Id = S.NewId(), UserId = c.User.UserId, DocumentInfosId = d.InfosId, SignerId = s.Id, Pk = r.Pk, Ac = State.NewToken() };
    S.MyNumberOrders.Add(order);
    return new MyNumberRegistrationReadyResponse { Result = new MyNumberRegistrationReadyResult { Ac = order.Ac, MyNumberOrderQueuesId = order.Id } };
});

Post(sp, "/mynumber/registration", c =>
{
    var r = c.Req<MyNumberRegistrationRequest>();
    var order = S.MyNumberOrders.FirstOrDefault(o => o.Id == r.MyNumberOrderQueuesId && o.UserId == c.User.UserId) ?? throw NotFound("registration order");
    if (order.Registered != null) throw NotNow();
    if (string.IsNullOrEmpty(r.Sig) || string.IsNullOrEmpty(r.FullName)) throw Bad("sig / bearer_full_name");
    // The card signs the account code it was given (its Base64 bytes, else its text) with the key whose public half came with registrationReady.
    using (var rsa = System.Security.Cryptography.RSA.Create())
    {
        var ac = new byte[order.Ac.Length];
        ac = Convert.TryFromBase64String(order.Ac, ac, out var n) ? ac[..n] : System.Text.Encoding.UTF8.GetBytes(order.Ac);
        var sig = new byte[r.Sig.Length];
        try { rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(order.Pk), out _); } catch (FormatException) { throw Bad("pk"); }
        if (!Convert.TryFromBase64String(r.Sig, sig, out n) || !rsa.VerifyData(ac, sig[..n], System.Security.Cryptography.HashAlgorithmName.SHA256, System.Security.Cryptography.RSASignaturePadding.Pkcs1))
            throw Bad("sig");
    }
    var card = c.User.MyNumber;
    if (card != null && (card.FullName != r.FullName || card.DateOfBirth != r.DateOfBirth || card.Sex != r.Sex || card.Address != r.Address)) throw Bad("card data");
    var (e, d) = DocOf(c, order.DocumentInfosId);
    var s = e.Signers.First(x => x.Id == order.SignerId);
    var sd = Signable(c, e, s).FirstOrDefault(x => x.DocumentId == d.Id) ?? throw Denied();
    order.Registered = new MyNumberData { FullName = r.FullName, Sex = r.Sex, DateOfBirth = r.DateOfBirth, Address = r.Address, Sig = r.Sig };
    sd.Values["sign"] = "mynumber:" + order.Id;
    S.Signed(e, s);
    return new MyNumberRegistrationResponse { Result = new MyNumberRegistrationResult() };
});
#endregion

#region Workflow
Post(sp, "/workflow/get", c =>
{
    var r = c.Req<WorkflowGetRequest>();
    var e = S.Visible(c.User).FirstOrDefault(x => x.Workflow != null && ((r.WorkflowId != null && x.Workflow.Id == r.WorkflowId)
        || (r.WorkflowToken != null && x.Workflow.Hierarchies.Any(h => h.Any(a => a.Token == r.WorkflowToken))))) ?? throw NotFound("workflow");
    var done = e.Workflow.Hierarchies.All(h => h.All(a => a.Status == WorkflowApplyStatus.Approved));
    return new WorkflowGetResponse { Result = new WorkflowGetResult { WorkflowId = e.Workflow.Id,
        PresentHierachyNumber = done ? e.Workflow.Hierarchies.Count : e.Workflow.Hierarchies.FindIndex(h => h.Any(a => a.Status != WorkflowApplyStatus.Approved)) + 1,
        IsCompilation = done ? IsCompilation.WorkflowDone : IsCompilation.WorkflowNotCompile,
        HierachyList = e.Workflow.Hierarchies.Select((h, i) => new Hierachy { HierachyNo = i + 1, ApproverList = h.Select(a => new Approver { UserId = a.UserId,
            WorkflowToken = a.UserId == c.User.UserId || e.SenderId == c.User.UserId ? a.Token : null, Name = S.NameOf(a.UserId, null), Organize = S.OrganizeOf(a.UserId, null),
            Email = S.EmailOf(a.UserId, null), ApplyDateTime = a.AppliedAt, ApplyStatus = a.Status, Comment = a.Comment }).ToList() }).ToList() } };
});

Post(sp, "/workflow/apply", c =>
{
    var r = c.Req<WorkflowApplyRequest>();
    var e = S.Envelopes.FirstOrDefault(x => x.Workflow?.Hierarchies.Any(h => h.Any(a => a.Token == r.WorkflowToken)) == true) ?? throw NotFound("workflow");
    var step = e.Workflow.Hierarchies.SelectMany(h => h).First(a => a.Token == r.WorkflowToken);
    if (step.UserId != c.User.UserId) throw Denied();
    if (!S.CurrentSteps(e).Contains(step) || step.Status != WorkflowApplyStatus.ApprovalRequired) throw NotNow();
    if (r.ApplyStatus == WorkflowApplyStatus.ApprovalRequired) throw Bad("is_apply");
    (step.Status, step.AppliedAt, step.Comment) = (r.ApplyStatus, DateTime.Now, r.Comment);
    if (step.Status == WorkflowApplyStatus.Rejected) e.Status = EnvelopeFlowStatus.WorkflowReject;
    else if (S.CurrentSteps(e).Count == 0) { e.Status = EnvelopeFlowStatus.WaitingForSignature; S.Promote(e); }
    return new WorkflowApplyResponse { Result = new WorkflowApplyResult() };
});
#endregion

#region Templates
Post(sp, "/template/search", c =>
{
    var r = c.Req<TemplateSearchRequest>();
    var hits = S.Templates.Where(t => r.IsChangeable != RequestTemplateIsChangeable.Yes || t.Detail.IsChangeable == RequestTemplateIsChangeable.Yes).ToList();
    return new TemplateSearchResponse { Result = new TemplateSearchResult { Count = hits.Count, TemplateList = Page(hits, r.Page, r.PerPage)
        .Select(t => new TemplateListRecord { TemplateId = t.Detail.TemplateId, TemplateName = t.Detail.TemplateName, IsChangeable = t.Detail.IsChangeable }).ToList() } };
});

Post(sp, "/template/detail", c => new TemplateDetailResponse { Result = TemplateOf(c.Req<TemplateDetailRequest>().TemplateId).Detail });

Post(sp, "/template/getDocument", c =>
{
    var id = c.Req<TemplateGetDocumentRequest>().TemplateDocumentsId;
    var t = S.Templates.FirstOrDefault(t => t.Detail.DocumentList?.Any(d => d.TemplateDocumentsId == id) == true) ?? throw NotFound("template document");
    return new TemplateGetDocumentResponse { Result = new TemplateGetDocumentResult { DocumentData = "data:application/pdf;base64," + (t.Pdfs.GetValueOrDefault(id) ?? S.DefaultPdf) } };
});

Post(sp, "/folder/get", c => new FolderGetResponse { Result = new FolderGetResult { FoldersList = S.Folders } });

Post(sp, "/plan/get", c => new PlanGetResponse { Result = new PlanGetResult { PlansList = S.Plans } });

Post(sp, "/user/approver/get", c => new ApproverUserResponse { Result = new ApproverUserResult {
    IsWorkflowSetting = c.User.Approvers.Count > 0 ? IsWorkflowSetting.Setting : IsWorkflowSetting.NotSetting,
    HierarchyList = c.User.Approvers.Select((h, i) => new HierarchyRecord { HierarchyNo = i + 1, ApproverList = h.Select(S.UserById).Where(u => u != null)
        .Select(u => new ApproverRecord { UserId = u.UserId, NameNm = u.Name, DivisionNm = u.Department, Email = u.Email, IsWorkflow = IsWorkflowSetting.Setting }).ToList() }).ToList() } });

Post(sp, "/envelope/templateRegist", c =>
{
    var r = c.Req<TemplateRegistRequest>();
    var tm = TemplateOf(r.EnvelopeTemplateId);
    var t = tm.Detail;
    if (string.IsNullOrWhiteSpace(r.EnvelopeName)) throw Bad("envelope_name");
    var fills = (r.FillFieldList ?? []).Where(f => !string.IsNullOrEmpty(f.Comment) || f.Checked == CheckBoxState.Checked).ToDictionary(f => f.FillFieldId);
    var missing = t.InsertItemList?.FirstOrDefault(i => i.IsRequired == SignFieldRequried.Requried
        && !t.DocumentList.SelectMany(d => d.FillFieldList ?? []).Any(f => f.InsertItemId == i.InsertItemId && fills.ContainsKey(f.FillFieldId)));
    if (missing != null) throw Bad($"fill_field_list ({missing.ItemName})");
    var e = new Envelope { Id = S.NewId(), Name = r.EnvelopeName, SenderId = c.User.UserId, SenderName = r.SenderName, SenderPost = r.SenderPostName,
        FolderIds = (r.FolderList ?? []).Select(f => S.Folders.Any(x => x.FolderId == f.Id) ? f.Id : throw NotFound("folder")).ToList() };
    var docs = (t.DocumentList ?? []).OrderBy(d => d.OrderNo).ToDictionary(d => d.TemplateDocumentsId, td =>
    {
        var id = S.NewId();
        return new Doc { Id = id, InfosId = id, ControlNumber = id, Name = td.DocumentName, Pdf = tm.Pdfs.GetValueOrDefault(td.TemplateDocumentsId) ?? S.DefaultPdf,
            FillFields = (td.FillFieldList ?? []).Select(f => new SignInfoFillFields { Id = f.FillFieldId, Tag = f.Tag, PageNo = f.PageNo, PointStartX = f.PointStartX,
                PointStartY = f.PointStartY, PointEndX = f.PointEndX, PointEndY = f.PointEndY, FieldType = FieldType((int)f.SigningFieldType),
                LabelText = f.SigningFieldType == TemplateFillFieldType.DocumentEmbeddedLabel ? f.Comment : null,
                Comment = fills.GetValueOrDefault(f.FillFieldId)?.Comment ?? f.Comment, CheckedState = fills.GetValueOrDefault(f.FillFieldId)?.Checked ?? f.Checked ?? CheckBoxState.UnChecked }).ToList() };
    });
    e.Documents.AddRange(docs.Values);
    var ours = (r.OurSignerList ?? []).Select(o => (order: (int)(o.OrderNo ?? 0), email: o.Email, name: (string)null, org: (string)null, phone: (string)null, o.Comment, o.AccessCode, o.SignType, o.IsSignerChange, attendant: (string)null, opts: (SignerDocumentSendingOption[])null));
    var partners = (r.PartnerSignerList ?? []).Select(p => (order: p.OrderNo, email: p.Email, name: p.Name, org: p.OrganizeName, phone: p.PhoneNumber, p.Comment, p.AccessCode, p.SignType, p.IsSignerChange, attendant: p.AttendantEmail, opts: p.DocumentList));
    foreach (var x in ours.Concat(partners).OrderBy(x => x.order))
    {
        var ts = t.SignerList?.FirstOrDefault(s => s.OrderNo == x.order.ToString());
        var email = x.email ?? ts?.Email;
        // The request's attendant (an in-person signer signs on the attendant's phone, so it is the attendant
        // user's turn; a name is enough, an e-mail must be a user's) or e-mail names the user, else the template's signer does.
        if (!string.IsNullOrEmpty(x.attendant) && S.UserByEmail(x.attendant) == null) throw Bad($"attendant_email of signer {x.order}");
        var user = (x.attendant ?? x.email) is { } given ? S.UserByEmail(given) : ts?.UserId != null ? S.UserById(ts.UserId) : S.UserByEmail(email);
        if (string.IsNullOrEmpty(email) && user == null && ((x.SignType ?? ts?.SignType) != SignType.FaceToFace || string.IsNullOrEmpty(x.name)))
            throw Bad($"email of signer {x.order}");
        e.Signers.Add(new Signer { Id = S.NewId(), Token = State.NewToken(), UserId = user?.UserId, Email = email ?? user?.Email, Name = x.name ?? (x.attendant == null ? user?.Name : null) ?? ts?.Name, Organize = x.org, Phone = x.phone,
            OrderNo = x.order, Comment = x.Comment, AccessCode = x.AccessCode, SignType = x.SignType ?? ts?.SignType, CanChange = x.IsSignerChange ?? ChangeSignerPermission.DoNotAllow,
            AttendantEmail = x.attendant, Status = EnvelopeSignerStatus.BeforeRequesting, Docs = (t.DocumentList ?? []).Select(td =>
            {
                var ds = td.DocumentSignersList?.FirstOrDefault(s => s.SignerId == ts?.SignerId);
                if (ts != null && ds?.IsSign != TemplateDocumentActionIsSign.Sign) return null;
                var fields = (ds?.SignFieldsList ?? []).Select(f => new AdditionalSignInfoField { Id = S.NewId(), Tag = f.Tag, PageNo = f.PageNo, PointStartX = f.PointStartX,
                    PointStartY = f.PointStartY, PointEndX = f.PointEndX, PointEndY = f.PointEndY, Required = f.IsRequired, FieldType = FieldType((int)f.SigningFieldType),
                    PlaceholderText = f.PlaceholderText, FontSizeScale = f.FontSizeScale, IsDefaultChecked = f.IsDefaultChecked ?? CheckBoxState.UnChecked,
                    IsSetUpSignDate = f.IsSetUpSignDate, DateFieldFormatType = f.DateFieldFormatType }).ToList();
                var main = fields.FirstOrDefault(f => f.FieldType == EnvelopeSignInfoFieldType.AdditionalSignature);
                fields.Remove(main);
                return new SignerDoc { DocumentId = docs[td.TemplateDocumentsId].Id, Fields = fields,
                    Verification = x.opts?.FirstOrDefault(o => o.TemplateDocumentsId == td.TemplateDocumentsId)?.IsVerificationUse ?? ds?.IsVerificationUse ?? VerificationUseType.NotRequested,
                    SigningField = main == null ? null : new SignatureField { PageNo = main.PageNo, PointStartX = main.PointStartX, PointStartY = main.PointStartY, PointEndX = main.PointEndX, PointEndY = main.PointEndY } };
            }).Where(sd => sd != null).ToList() });
    }
    if (e.Signers.Count == 0) throw Bad("signer list");
    // An envelope with an in-person signer is an in-person request.
    if (e.Signers.Any(s => s.SignType == SignType.FaceToFace)) (e.InPerson, e.SignType) = (true, SignType.FaceToFace);
    var approvers = (r.ApproverList ?? []).GroupBy(a => a.OrderNo).OrderBy(g => g.Key)
        .Select(g => g.Select(a => new Step { UserId = S.UserByEmail(a.Email)?.UserId ?? throw NotFound($"approver {a.Email}"), Token = State.NewToken() }).ToList()).ToList();
    if (approvers.Count > 0) (e.Workflow, e.Status) = (new Flow { Id = S.NewId(), Hierarchies = approvers }, EnvelopeFlowStatus.WaitingForWorkflowApproval);
    S.Promote(e);
    S.Envelopes.Add(e);
    return new TemplateRegistResponse { Result = new RegistResult { EnvelopeStatus = (long)e.Status,
        DocumentList = e.Documents.Select(d => new DocumentList { DocumentName = d.Name, DocumentId = long.Parse(d.Id), ControlNumber = long.Parse(d.ControlNumber) }).ToArray(),
        SignerList = e.Signers.Select(s => new SignerList { OrderNo = s.OrderNo, Name = S.NameOf(s.UserId, s.Name), OrganizeName = S.OrganizeOf(s.UserId, s.Organize), Email = s.Email,
            PhoneNumber = s.Phone, EnvelopeSignerId = s.Id, EnvelopeSignToken = s.Token, SignStatus = (long)s.Status }).ToArray() } };
});
#endregion

#region Files and state
foreach (var (file, lang) in new[] { ("information_app", "ja"), ("information_app_en", "en") })
    app.MapGet($"/files/json/{file}.json", () =>
    {
        lock (S) return Results.Text(JsonConvert.SerializeObject(new NotificationsResponse { List = S.Notifications.Where(n => n.Lang == lang && !(n.StartAt > DateTime.Now))
            .OrderByDescending(n => n.StartAt).Select(n => new NotificationResponseItem { Id = n.Id, Title = n.Title, Content = n.Content, StartAt = n.StartAt }).ToList() }), "application/json");
    });

app.MapGet("/files/documents/{id}.pdf", (string id) =>
{
    lock (S) return S.Envelopes.SelectMany(e => e.Documents).FirstOrDefault(d => d.InfosId == id) is { } d
        ? Results.File(Convert.FromBase64String(d.Pdf), "application/pdf", (d.Name ?? id) + ".pdf") : Results.NotFound();
});

app.MapGet("/files/reports/{id}.pdf", (string id) =>
{
    lock (S) return S.Envelopes.SelectMany(e => e.Documents.Select(d => (e, d))).FirstOrDefault(x => x.d.InfosId == id) is ({ } e, { } d)
        ? Results.File(SignerReport(e, d), "application/pdf", "report.pdf") : Results.NotFound();
});

app.MapGet("/_state", () => { lock (S) return Results.Text(JsonConvert.SerializeObject(S, Formatting.Indented, Json.Settings), "application/json"); });
#endregion

app.Run();

// Every endpoint: reads the JSON body, checks the access token unless auth is false, answers status "0" or the ApiError's code.
void Post<T>(RouteGroupBuilder g, string path, Func<Call, T> handle, bool auth = true) where T : ResponseBase, new() => g.MapPost(path, async (HttpContext http) =>
{
    var text = await new StreamReader(http.Request.Body).ReadToEndAsync();
    string json;
    lock (S)
    {
        T res;
        try
        {
            var c = new Call(S, http, string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text));
            if (auth) c.Authenticate();
            res = handle(c);
            res.Status ??= ResponseBase.StatusOk;
        }
        catch (ApiError e) { res = new T { Status = e.Code, Message = e.Message }; }
        json = JsonConvert.SerializeObject(res, Json.Settings);
    }
    http.Response.ContentType = "application/json; charset=utf-8";
    await http.Response.WriteAsync(json);
});

ApiError NotFound(string what) => new("37", $"The {what} does not exist or is no longer available.");
ApiError Bad(string what) => new("10", $"Invalid or missing value: {what}.");
ApiError NotNow() => new("14", "This operation is not possible in the current state of the document.");
ApiError Denied() => new("20", "You are not permitted to do this.");

T Conv<T>(object x) => JObject.FromObject(x, Json.Serializer).ToObject<T>(Json.Serializer);

byte[] Base64(string s)
{
    s = s?[(s.IndexOf(',') + 1)..];
    var buf = new byte[s?.Length ?? 0];
    return !string.IsNullOrEmpty(s) && Convert.TryFromBase64String(s, buf, out var n) && n > 0 ? buf[..n] : null;
}

IEnumerable<T> Page<T>(IEnumerable<T> x, int? page, int? perPage) => perPage is > 0 ? x.Skip((Math.Max(page ?? 1, 1) - 1) * perPage.Value).Take(perPage.Value) : x;

static EnvelopeSignInfoFieldType FieldType(int templateType) => templateType switch
{
    0 => EnvelopeSignInfoFieldType.AdditionalSignature, 2 or 4 => EnvelopeSignInfoFieldType.Checkbox, 6 or 7 => EnvelopeSignInfoFieldType.Date, _ => EnvelopeSignInfoFieldType.FreeText,
};

// The user an update or delete applies to: the caller, or a user of the caller's company when the caller is a manager.
User Managed(Call c, string userId)
{
    var u = string.IsNullOrEmpty(userId) ? c.User : S.UserById(userId) ?? throw NotFound("user");
    return u == c.User || (u.Company == c.User.Company && c.User.Role is UserRole.Manager or UserRole.ManagerAndSigner) ? u : throw Denied();
}

Tmpl TemplateOf(string id) => S.Templates.FirstOrDefault(t => t.Detail.TemplateId == id) ?? throw NotFound("template");

Envelope EnvOf(Call c, string id) => S.Visible(c.User).FirstOrDefault(e => e.Id != "" && e.Id == id) ?? throw NotFound("envelope");

(Envelope, Doc) DocOf(Call c, params string[] keys)
{
    foreach (var e in S.Visible(c.User))
        if (e.Documents.FirstOrDefault(d => keys.Any(k => !string.IsNullOrEmpty(k) && (k == d.InfosId || k == d.ControlNumber || k == d.Id))) is { } d) return (e, d);
    throw NotFound("document");
}

// The signer named by id (and token, unless token is null) that the caller may act for: the signer's own user or the sender.
(Envelope, Signer) SignerOf(Call c, string envelopeId, string signerId, string token)
{
    var e = EnvOf(c, envelopeId);
    var s = e.Signers.FirstOrDefault(x => x.Id == signerId && (token == null || x.Token == token)) ?? throw NotFound("signer");
    return S.SeesTokenOf(c.User, e, s) ? (e, s) : throw Denied();
}

// The documents the signer signs now; only while it is the signer's turn.
List<SignerDoc> Signable(Call c, Envelope e, Signer s) =>
    !S.SeesTokenOf(c.User, e, s) ? throw Denied() : !S.InTurn(e).Contains(s) ? throw NotNow() : s.Docs;

// Values for one document's fields: the main signature unless the signature is invisible, and every required field.
Dictionary<string, string> Values(SignerDoc sd, string main, IEnumerable<(string id, string v)> given)
{
    var vals = given.Where(x => !string.IsNullOrEmpty(x.id) && !string.IsNullOrEmpty(x.v)).GroupBy(x => x.id).ToDictionary(g => g.Key, g => g.Last().v);
    if (main != null) vals["sign"] = main;
    else if (sd.SigningField != null && sd.Invisible != IsInvisibledSignature.InvisibleSignature) throw Bad($"signature image of document {sd.DocumentId}");
    var missing = sd.Fields.FirstOrDefault(f => f.Required == SignFieldRequried.Requried && !vals.ContainsKey(f.Id ?? ""));
    return missing == null ? vals : throw Bad($"required field {missing.Id} of document {sd.DocumentId}");
}

// A signature image: one of the caller's imprints, base64 data, or the kind of image the app chose (default, invisible...).
string Image(Call c, string signatureId, string data, string kind) =>
    !string.IsNullOrEmpty(signatureId) ? "imprint:" + (S.Imprints.FirstOrDefault(i => i.Id == signatureId && i.UserId == c.User.UserId)?.Id ?? throw NotFound("imprint"))
    : !string.IsNullOrEmpty(data) ? (Base64(data) != null ? data : throw Bad("sign_image_data")) : kind;

void ChangeSigner(Call c, Envelope e, Signer s, string userId, string name, string organize, string email, string phone)
{
    if (!S.SeesTokenOf(c.User, e, s)) throw Denied();
    if (s.CanChange != ChangeSignerPermission.Allow) throw Denied();
    if (s.Status >= EnvelopeSignerStatus.Signed || e.Status > EnvelopeFlowStatus.WaitingForSignature) throw NotNow();
    if (string.IsNullOrWhiteSpace(email) && string.IsNullOrWhiteSpace(phone) && userId == null) throw Bad("email");
    Replace(s, userId, name, organize, email, phone);
}

void Replace(Signer s, string userId, string name, string organize, string email, string phone)
{
    var u = userId != null ? S.UserById(userId) ?? throw NotFound("user") : S.UserByEmail(email ?? s.Email);
    // Name and company of a signer who has a user come from that user unless given.
    s.Name = name ?? (u == null ? s.Name : null);
    s.Organize = organize ?? (u == null ? s.Organize : null);
    (s.UserId, s.Email, s.Phone, s.Token) = (u?.UserId, email ?? u?.Email ?? s.Email, phone ?? s.Phone, State.NewToken());
}

void Completed(Envelope e)
{
    if (e.Status is not (EnvelopeFlowStatus.SignatureCompleted or EnvelopeFlowStatus.FinalSignatureCompleted)) throw NotNow();
}

(string data, string url) Pdf(Call c, Doc d, DownloadType type) =>
    type == DownloadType.DownloadUrl ? (null, $"{c.Root}/files/documents/{d.InfosId}.pdf") : ("data:application/pdf;base64," + d.Pdf, null);

// The signer report: a one-page PDF (uncompressed text) with the envelope's name and control number and a line per signer.
byte[] SignerReport(Envelope e, Doc d)
{
    var lines = new[] { $"Signer report: {e.Name ?? d.Name}", $"Control number: {d.ControlNumber}" }.Concat(e.Signers.OrderBy(s => s.OrderNo)
        .Select(s => $"{S.NameOf(s.UserId, s.Name)}   {s.Status}   {s.SignedAt?.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) ?? "-"}"));
    var text = string.Concat(lines.Select((l, i) => $"BT /F1 12 Tf 50 {790 - 20 * i} Td ({l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")}) Tj ET\n"));
    string[] objects = [ "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
        "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
        "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>", $"<< /Length {text.Length} >>\nstream\n{text}endstream" ];
    // Latin-1: one byte a character, so lengths and offsets count characters.
    var pdf = new StringBuilder("%PDF-1.4\n");
    var offsets = objects.Select((o, i) => { var at = pdf.Length; pdf.Append($"{i + 1} 0 obj\n{o}\nendobj\n"); return at; }).ToList();
    var xref = pdf.Length;
    pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n").Append(string.Concat(offsets.Select(o => $"{o:D10} 00000 n \n")));
    pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
    return Encoding.Latin1.GetBytes(pdf.ToString());
}

// One request: its JSON body (read by name where a 001 request class has only getters) and the caller's session.
class Call(State s, HttpContext http, JObject body)
{
    public readonly JObject Body = body;
    public User User;
    public Session Session;
    public string Root => $"{http.Request.Scheme}://{http.Request.Host}";

    public T Req<T>() => Body.ToObject<T>(Json.Serializer);

    public string Str(string name) => Body.Value<string>(name);

    public void Authenticate()
    {
        var token = Str("access_token");
        Session = token == null ? null : s.Sessions.FirstOrDefault(x => x.AccessToken == token);
        if (Session == null || Session.Expires < DateTime.Now || (User = s.UserById(Session.UserId)) == null)
            throw new ApiError("21", "The session has expired. Please log in again.");
    }
}

class ApiError(string code, string message) : Exception(message)
{
    public string Code => code;
}
