// Stand-in for the e-signature service's data: the in-memory state of stubs/ApiServer, loaded from the seed file.
// Enum values are numbers, as the API sends them; members typed with AgreeApp.Logics classes use their JSON names.
using System.Globalization;
using System.Security.Cryptography;
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer;

public class State
{
    public Settings Settings = new();
    public string DefaultPdf;
    public List<User> Users = new();
    public List<Envelope> Envelopes = new();
    public List<Tmpl> Templates = new();
    public List<FolderRecord> Folders = new();
    public List<Imprint> Imprints = new();
    public List<PlanRecord> Plans = new();
    public List<Notice> Notifications = new();
    public List<AppVersion> Versions = new();
    public List<Session> Sessions = new();
    public List<PushDevice> Devices = new();
    public List<PasswordReset> PasswordResets = new();
    public List<MyNumberOrder> MyNumberOrders = new();
    public int NextId = 1000;

    public static State Load(string path)
    {
        var text = File.ReadAllText(path);
        var s = JsonConvert.DeserializeObject<State>(text, Json.Settings);
        // New ids continue after the largest numeric id of the seed.
        s.NextId = JObject.Parse(text).Descendants().OfType<JProperty>().Where(p => p.Name.EndsWith("id", StringComparison.OrdinalIgnoreCase))
            .Select(p => int.TryParse(p.Value.ToString(), out var n) ? n : 0).Append(s.NextId).Max();
        var dir = Path.GetDirectoryName(Path.GetFullPath(path));
        string Pdf(string v) => v != null && v.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ? Convert.ToBase64String(File.ReadAllBytes(Path.Combine(dir, v))) : v;
        s.DefaultPdf = Pdf(s.DefaultPdf);
        foreach (var u in s.Users) u.Email ??= u.LoginId;
        foreach (var e in s.Envelopes)
        {
            e.Id ??= "";
            foreach (var d in e.Documents) { d.Id ??= s.NewId(); d.InfosId ??= d.Id; d.ControlNumber ??= d.Id; d.Pdf = Pdf(d.Pdf) ?? s.DefaultPdf; }
            foreach (var x in e.Signers)
            {
                x.Id ??= s.NewId();
                x.Token ??= NewToken();
                if (x.Docs.Count == 0) x.Docs = e.Documents.Select(d => new SignerDoc { DocumentId = d.Id }).ToList();
            }
            foreach (var st in e.Workflow?.Hierarchies.SelectMany(h => h) ?? []) st.Token ??= NewToken();
        }
        foreach (var t in s.Templates) foreach (var k in t.Pdfs.Keys.ToList()) t.Pdfs[k] = Pdf(t.Pdfs[k]);
        return s;
    }

    public string NewId() => (++NextId).ToString(CultureInfo.InvariantCulture);
    public static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();

    public User UserById(string id) => Users.FirstOrDefault(u => u.UserId == id);
    public User UserByLogin(string login) => Users.FirstOrDefault(u => string.Equals(u.LoginId, login, StringComparison.OrdinalIgnoreCase));
    public User UserByEmail(string email) => Users.FirstOrDefault(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));

    public Session NewSession(User u)
    {
        var s = new Session { UserId = u.UserId, AccessToken = NewToken(), RefreshToken = NewToken(),
            Expires = DateTime.Now.AddSeconds(Settings.AccessTokenSeconds), RefreshExpires = DateTime.Now.AddSeconds(Settings.RefreshTokenSeconds) };
        Sessions.Add(s);
        return s;
    }

    public void RemoveUser(User u)
    {
        Users.Remove(u);
        Sessions.RemoveAll(x => x.UserId == u.UserId);
        Devices.RemoveAll(x => x.UserId == u.UserId);
        Imprints.RemoveAll(x => x.UserId == u.UserId);
    }

    // Name, e-mail and company of a signer or approver come from its user when it has one.
    public string NameOf(string userId, string name) => name ?? UserById(userId)?.Name;
    public string EmailOf(string userId, string email) => email ?? UserById(userId)?.Email;
    public string OrganizeOf(string userId, string organize) => organize ?? UserById(userId)?.Company;

    public bool Owns(User u, Signer s) => s.UserId == u.UserId || (s.UserId == null && string.Equals(s.Email, u.Email, StringComparison.OrdinalIgnoreCase));
    public bool SeesTokenOf(User u, Envelope e, Signer s) => Owns(u, s) || e.SenderId == u.UserId;

    public IEnumerable<Envelope> Visible(User u) => Envelopes.Where(e => e.SenderId == u.UserId || e.Signers.Any(s => Owns(u, s))
        || (e.Workflow?.Hierarchies.Any(h => h.Any(a => a.UserId == u.UserId)) ?? false));

    // Signers whose turn it is: the lowest order number not yet signed, while the envelope waits for signatures.
    public IEnumerable<Signer> InTurn(Envelope e)
    {
        if (e.Status != EnvelopeFlowStatus.WaitingForSignature) return [];
        var open = e.Signers.Where(s => s.Status < EnvelopeSignerStatus.Signed).ToList();
        return open.Count == 0 ? [] : open.Where(s => s.OrderNo == open.Min(o => o.OrderNo));
    }

    public List<Step> CurrentSteps(Envelope e) => e.Status == EnvelopeFlowStatus.WaitingForWorkflowApproval
        ? e.Workflow?.Hierarchies.FirstOrDefault(h => h.Any(a => a.Status != WorkflowApplyStatus.Approved)) ?? [] : [];

    public bool ActionRequired(Envelope e, User u) => InTurn(e).Any(s => Owns(u, s)) || CurrentSteps(e).Any(a => a.UserId == u.UserId && a.Status == WorkflowApplyStatus.ApprovalRequired);

    public DocumentState StateFor(Envelope e, User u) => e.Status switch
    {
        EnvelopeFlowStatus.SignatureCompleted or EnvelopeFlowStatus.FinalSignatureCompleted => DocumentState.Completed,
        EnvelopeFlowStatus.Deleted or EnvelopeFlowStatus.SignerDeclines or EnvelopeFlowStatus.WorkflowReject => DocumentState.Suspended,
        _ => ActionRequired(e, u) ? DocumentState.CorrespondenceRequired : DocumentState.Requesting,
    };

    public ContractState ContractStateFor(Envelope e, User u) => e.Status switch
    {
        EnvelopeFlowStatus.SignatureCompleted or EnvelopeFlowStatus.FinalSignatureCompleted => ContractState.SignatureComplete,
        EnvelopeFlowStatus.SignerDeclines => ContractState.SignatureDeclined,
        EnvelopeFlowStatus.WorkflowReject => ContractState.ApprovalRejected,
        EnvelopeFlowStatus.Deleted => ContractState.Withdrawn,
        _ when e.ExpiresAt < DateTime.Now => ContractState.SignatureExpired,
        EnvelopeFlowStatus.WaitingForWorkflowApproval => ActionRequired(e, u) ? ContractState.ApprovalRequired : ContractState.WaitingForApproval,
        _ => ActionRequired(e, u) ? ContractState.SignatureRequired : ContractState.WaitingForSignature,
    };

    // A signature moves the turn on; the last one completes the envelope.
    public void Signed(Envelope e, Signer s)
    {
        s.Status = EnvelopeSignerStatus.Signed;
        s.SignedAt = DateTime.Now;
        if (e.Signers.All(x => x.Status == EnvelopeSignerStatus.Signed)) e.Status = EnvelopeFlowStatus.SignatureCompleted;
        Promote(e);
    }

    public void Promote(Envelope e)
    {
        foreach (var x in InTurn(e).Where(x => x.Status == EnvelopeSignerStatus.BeforeRequesting)) x.Status = EnvelopeSignerStatus.Unopened;
    }
}

public class Settings
{
    public int AccessTokenSeconds = 3600, RefreshTokenSeconds = 30 * 86400, MaxImprints = 5, MaxImprintBytes = 1024 * 1024, LicenseCheckLimit = 3;
}

public class User
{
    public string UserId, LoginId, Email, Password, Name, Company, Department, TimeZone = "Asia/Tokyo", PlanId, PinCode, TwoFactorCode, UserGroup, Remarks;
    public UserRole Role = UserRole.ManagerAndSigner;
    public bool TwoFactor, EmailVerified = true, Certified, Deletable = true, PasswordExpired, AutoLinkDocument, DocumentsSynced, Saml, SpAvailable = true;
    public string EmailToken, SamlToken;
    public List<List<string>> Approvers = new();
    public MyNumberData MyNumber;
}

public class MyNumberData { public string FullName, Sex, DateOfBirth, Address, Sig; }

public class Envelope
{
    public string Id, Name, SenderId, SenderName, SenderPost;
    public DateTime CreatedAt = DateTime.Now;
    public DateTime? ExpiresAt;
    public EnvelopeFlowStatus Status = EnvelopeFlowStatus.WaitingForSignature;
    public SignType? SignType;
    public bool InPerson, Managed;
    public Flow Workflow;
    public List<Doc> Documents = new();
    public List<Signer> Signers = new();
    public List<Comment> Comments = new();
    public List<string> FolderIds = new();
    public EnvelopeSignInfoResult Options = new();
}

public class Doc
{
    public string Id, InfosId, Name, ControlNumber, Pdf;
    public DocumentType Type = DocumentType.ContractSeal;
    public List<SignInfoFillFields> FillFields = new();
}

public class Signer
{
    public string Id, Token, UserId, Name, Email, Organize, Phone, AccessCode, Comment, AttendantName, AttendantEmail, AttendantDivision, CopyEmail, CopySms;
    public List<string> VerificationImages = new();
    public int OrderNo = 1, ResendCount, LicenseErrors;
    public EnvelopeSignerStatus Status = EnvelopeSignerStatus.Unopened;
    public DateTime? SignedAt, DueDate;
    public SignType? SignType;
    public ChangeSignerPermission CanChange = ChangeSignerPermission.Allow;
    public IsPayment Payment;
    public IsConfirmDocument Confirm;
    public bool LicenseCheck, LicenseChecked, LicenseFrontPassed, NotStore;
    public List<SignerDoc> Docs = new();
    public List<Attachment> Attachments = new();
}

// What one signer signs in one document: the main signing field and the extra fields.
public class SignerDoc
{
    public string DocumentId;
    public SignatureField SigningField;
    public List<AdditionalSignInfoField> Fields = new();
    public VerificationUseType Verification;
    public IsInvisibledSignature Invisible;
    public Dictionary<string, string> Values = new();
}

public class Flow
{
    public string Id;
    public List<List<Step>> Hierarchies = new();
}

public class Step
{
    public string UserId, Token, Comment;
    public WorkflowApplyStatus Status = WorkflowApplyStatus.ApprovalRequired;
    public DateTime? AppliedAt;
}

public class Comment { public EnvelopeCommentSearchType Type = EnvelopeCommentSearchType.CommentsForSigner; public string SignerId, Name, Organize, Text; }
public class Attachment { public string Id, FileName, Data; }
public class Tmpl { public TemplateDetailResult Detail; public Dictionary<string, string> Pdfs = new(); }
public class Imprint { public string Id, UserId, FileName, Data; }
public class Notice { public string Id, Title, Content, Lang = "ja"; public DateTime? StartAt; }
public class AppVersion { public string Version; public bool Required; public PlatformType? Platform; }
public class Session { public string AccessToken, RefreshToken, UserId; public DateTime Expires, RefreshExpires; }
public class PushDevice { public string Id, UserId, Token; }
public class PasswordReset { public string LoginId, Token; public bool SendMail, Used; public DateTime CreatedAt = DateTime.Now; }
public class MyNumberOrder { public string Id, UserId, DocumentInfosId, SignerId, Pk, Ac; public MyNumberData Registered; }

// The app's own wire settings (RestFactory.CreateJsonSettings), so requests and answers read as the app writes them.
public static class Json
{
    public static readonly JsonSerializerSettings Settings = AgreeApp.Logics.Infrastructure.Network.Refit.RestFactory.CreateJsonSettings();

    /// <summary>
    /// Reads into new lists, never into one that a get-only property gives: ContractSearchRequest.StatusList
    /// gives the app's own shared lists (the tests run the app and this server in one process).
    /// </summary>
    public static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings(Settings) { ObjectCreationHandling = ObjectCreationHandling.Replace });
}
