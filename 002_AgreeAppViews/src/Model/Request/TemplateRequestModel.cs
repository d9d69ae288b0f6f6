/*
 * Builds a template-based send request. FromDetail turns a template detail into editable signer,
 * receiver, insert-item and fill-field lists, the helper methods rework those lists as the user
 * edits, and ToRegistRequest flattens everything into the registration request. Each signer
 * carries two numbers: OrderNoLogic, the signing order sent to the server, which several signers
 * may share, and OrderNoUi, the 1-based position on screen. FromDetail adds no approvers; the
 * approver list starts empty.
 */
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Enums;

namespace AgreeApp.Views.Model.Request;

/// <summary>
/// The request being built from a template. Every screen of the request receives it under
/// <see cref="Key"/>, edits it in place and hands it on; the confirmation screen sends it.
/// </summary>
public class TemplateRequestModel
{
    /// <summary>
    /// The navigation parameter key under which the screens pass this model.
    /// </summary>
    public const string Key = "KeyTemplateRequest";

    public TemplateDetailResult Detail { get; set; }
    public string EnvelopeName { get; set; }
    public List<FolderRecord> Folders { get; set; } = new();
    public string SenderName { get; set; }
    public string SenderDepartment { get; set; }
    /// <summary>
    /// Null until the approvers were fetched; true when the sender's envelopes need approval.
    /// </summary>
    public bool? IsWorkflowSetting { get; set; }
    /// <summary>
    /// These lists are get-only, so callers edit the same list instances rather than replace them.
    /// </summary>
    public List<TemplateApproverModel> Approvers { get; } = new();
    public List<TemplateSignerModel> Signers { get; } = new();
    public List<TemplateReceiverModel> Receivers { get; } = new();
    public List<TemplateInsertItemModel> InsertItems { get; } = new();
    public List<TemplateFillFieldModel> FillFields { get; } = new();

    public static TemplateRequestModel FromDetail(TemplateDetailResult detail)
    {
        var model = new TemplateRequestModel { Detail = detail, EnvelopeName = detail.TemplateName };
        // A null document list counts as empty. Sorting by OrderNo fixes the order used for every
        // signer's and receiver's document rows and for the fill fields.
        var documents = (detail.DocumentList ?? new()).OrderBy(d => d.OrderNo).ToList();
        // OrderNo is parsed as an integer for sorting; a value that does not parse sorts as 0,
        // ahead of the rest.
        var signers = (detail.SignerList ?? new()).OrderBy(s => int.TryParse(s.OrderNo, out var order) ? order : 0).ToList();
        for (var i = 0; i < signers.Count; i++)
        {
            var s = signers[i];
            // OrderNoUi is the sorted position plus one. OrderNoLogic is the parsed OrderNo, or
            // the position plus one when it does not parse. For example, OrderNo "1", "1", "2"
            // gives Ui 1, 2, 3 and Logic 1, 1, 2.
            model.Signers.Add(new TemplateSignerModel
            {
                SignerId = s.SignerId, UserId = s.UserId, Name = s.Name, Email = s.Email, SignerType = s.SignerType, SignType = s.SignType,
                IsOrSign = s.IsOrSign, OrderNoUi = i + 1, OrderNoLogic = int.TryParse(s.OrderNo, out var order) ? order : i + 1,
                Department = s.Division, DepartmentDisplay = s.Division, Comment = s.Comment, AccessCodeType = s.AccessCodeType,
                AttendantDivisionName = s.AttendantDivisionName, AttendantName = s.AttendantName, AttendantEmail = s.AttendantEmail,
                IsSignerChange = s.IsSignerChange == IsSignerChangeTemplate.Allow ? ChangeSignerPermission.Allow : ChangeSignerPermission.DoNotAllow,
                ListDocuments = documents.Select(d =>
                {
                    // A document with no entry for this signer yields null for all four action
                    // flags.
                    var action = d.DocumentSignersList?.FirstOrDefault(x => x.SignerId == s.SignerId);
                    return new TemplateSignerEditDocumentActionModel
                    {
                        DocumentId = d.TemplateDocumentsId, DocumentName = d.DocumentName, IsSign = action?.IsSign, IsShow = action?.IsShow,
                        IsVerificationUse = action?.IsVerificationUse, IsDriversLicenseFormatCheckUse = action?.IsDriversLicenseFormatCheckUse,
                    };
                }).ToList(),
            });
        }
        // Receivers are numbered from 1 in list order, and a missing download code type becomes
        // NotSet.
        foreach (var (r, i) in (detail.NotSignerList ?? new()).Select((r, i) => (r, i)))
        {
            model.Receivers.Add(new TemplateReceiverModel
            {
                OrderNo = i + 1, Name = r.Name, OrganizeName = r.OrganizeName, Email = r.Email, Phone = r.PhoneNumber, Comment = r.Comment,
                DownloadCodeType = r.DownloadCodeType ?? DownloadCodeType.NotSet, ListDocuments = SendingOptions(documents),
            });
        }
        // IsRequired is true only when the item is marked Requried.
        foreach (var item in detail.InsertItemList ?? new())
            model.InsertItems.Add(new TemplateInsertItemModel { InsertItemId = item.InsertItemId, Name = item.ItemName, IsRequired = item.IsRequired == SignFieldRequried.Requried });
        // Fill fields of all documents are gathered in document order.
        foreach (var field in documents.SelectMany(d => d.FillFieldList ?? new()))
            model.FillFields.Add(new TemplateFillFieldModel { FillFieldId = field.FillFieldId, InsertItemId = field.InsertItemId, Comment = field.Comment, Checked = field.Checked });
        return model;
    }

    /// <summary>
    /// The send choices of each document for a receiver; every document is sent at first.
    /// </summary>
    public static List<TemplateDocumentSendingOptionModel> SendingOptions(IEnumerable<TemplateDetailResult.DocumentListRecord> documents) => documents.Select(d =>
    {
        // Each document gets its own two-option list with Send first, and Send starts selected, so
        // selections made for one document do not affect another.
        var settings = new List<SendOptionModel>
        {
            new() { Value = ReceiverDocumentSendingSetting.Send, Name = AppResources.SettingReceiver_Send },
            new() { Value = ReceiverDocumentSendingSetting.DoNotSend, Name = AppResources.SettingReceiver_DoNotSend },
        };
        return new TemplateDocumentSendingOptionModel { DocumentId = d.TemplateDocumentsId, DocumentName = d.DocumentName, SendSettings = settings, SelectedSendSetting = settings[0] };
    }).ToList();

    /// <summary>
    /// Renumbers the approvers after one was added or removed.
    /// </summary>
    public void RenumberApprovers()
    {
        // Both numbers are reset to the position, so approvers never share an order.
        for (var i = 0; i < Approvers.Count; i++)
            Approvers[i].OrderNoUi = Approvers[i].OrderNoLogic = i + 1;
    }

    /// <summary>
    /// Sets how the signer rows are drawn: a separator under all but the last, and the AND/OR
    /// switch on a signer sharing the order of the one before.
    /// </summary>
    public void ArrangeSigners()
    {
        for (var i = 0; i < Signers.Count; i++)
        {
            // With signers whose OrderNoLogic is 1, 1, 2, only the second shows the AND/OR switch,
            // and only the third hides its separator.
            Signers[i].IsVisibleLineSeparator = i < Signers.Count - 1;
            Signers[i].VisibleAndOrSign = i > 0 && Signers[i - 1].OrderNoLogic == Signers[i].OrderNoLogic;
            Signers[i].IsEnabledSwitchAndOrSigners = true;
        }
    }

    /// <summary>
    /// Removes a signer; the others keep their signing order and are numbered again on screen.
    /// </summary>
    public void RemoveSigner(TemplateSignerModel signer)
    {
        // OrderNoLogic is left as it was, so gaps can remain: removing the order-2 signer from 1,
        // 2, 3 leaves 1 and 3.
        Signers.Remove(signer);
        for (var i = 0; i < Signers.Count; i++)
            Signers[i].OrderNoUi = i + 1;
    }

    /// <summary>
    /// Moves a signer to the place of another. The places keep their signing order, so the signers
    /// in between move one place along with theirs.
    /// </summary>
    public void MoveSigner(TemplateSignerModel signer, TemplateSignerModel to)
    {
        // The orders are captured before the move and then given back by position. For example,
        // moving C to A's place in A(1), B(2), C(3) gives C(1), A(2), B(3). The index is read
        // before the removal, so moving A to C's place ends with B, C, A.
        var orders = Signers.Select(s => s.OrderNoLogic).ToList();
        var index = Signers.IndexOf(to);
        Signers.Remove(signer);
        Signers.Insert(index, signer);
        for (var i = 0; i < Signers.Count; i++)
            (Signers[i].OrderNoLogic, Signers[i].OrderNoUi) = (orders[i], i + 1);
    }

    /// <summary>
    /// Switches the signers sharing the signer's order between "all sign" and "one signs".
    /// </summary>
    public void SwitchAndOrSign(TemplateSignerModel signer)
    {
        // The new value is the opposite of this signer's own value, and every signer sharing its
        // order receives it, even if their values differed before.
        var isOrSign = signer.IsOrSign == IsOrSignTemplate.Or ? IsOrSignTemplate.And : IsOrSignTemplate.Or;
        foreach (var s in Signers.Where(s => s.OrderNoLogic == signer.OrderNoLogic))
            s.IsOrSign = isOrSign;
    }

    public TemplateRegistRequest ToRegistRequest()
    {
        // An access code is sent only for SenderOwnSetting and a phone number only for
        // SMSAutoIssuance; every other type sends null.
        string Code(AccessCodeType type, string code) => type == AccessCodeType.SenderOwnSetting ? code : null;
        string Sms(AccessCodeType type, string phone) => type == AccessCodeType.SMSAutoIssuance ? phone : null;
        // ToDictionary throws if two insert items share an id or an id is null.
        var values = InsertItems.ToDictionary(i => i.InsertItemId, i => i.Value);
        // Detail must be set. In-house signers go to OurSignerList and every other type to
        // PartnerSignerList. A fill field's comment becomes its insert item's value when that
        // value is non-empty; otherwise the field keeps its own comment.
        return new TemplateRegistRequest
        {
            EnvelopeTemplateId = Detail.TemplateId,
            EnvelopeName = EnvelopeName,
            SenderName = SenderName,
            SenderPostName = SenderDepartment,
            ApproverList = Approvers.Select(a => new ApproverList { OrderNo = a.OrderNoLogic, Name = a.Name, Email = a.Email, PostName = a.Department }).ToArray(),
            OurSignerList = Signers.Where(s => s.SignerType == SignerTypeTemplate.InHouse).Select(s => new OurSignerList
            {
                UseTemplate = UseTemplate.Use, OrderNo = s.OrderNoLogic, SignType = s.SignType, Email = s.Email, Comment = s.Comment,
                AccessCode = Code(s.AccessCodeType, s.AccessCode), AccessCodePhoneNumber = Sms(s.AccessCodeType, s.AccessCodePhoneNumber),
                IsSignerChange = s.IsSignerChange, IsAttachedFile = s.IsAttachedFile, IsSendMail = s.IsSendMail,
            }).ToArray(),
            PartnerSignerList = Signers.Where(s => s.SignerType != SignerTypeTemplate.InHouse).Select(s => new PartnerSignerList
            {
                OrderNo = s.OrderNoLogic, SignType = s.SignType, Name = s.Name, OrganizeName = s.OrganizeName, Email = s.Email, PhoneNumber = s.Phone,
                Comment = s.Comment, AttendantEmail = s.AttendantEmail, AccessCode = Code(s.AccessCodeType, s.AccessCode),
                AccessCodePhoneNumber = Sms(s.AccessCodeType, s.AccessCodePhoneNumber), IsSignerChange = s.IsSignerChange,
                IsAttachedFile = s.IsAttachedFile, IsSendMail = s.IsSendMail,
                DocumentList = s.ListDocuments?.Select(d => new SignerDocumentSendingOption { TemplateDocumentsId = d.DocumentId, IsVerificationUse = d.IsVerificationUse ?? VerificationUseType.NotRequested }).ToArray(),
            }).ToArray(),
            NotSignerList = Receivers.Select(r => new NotSignerList
            {
                Name = r.Name, OrganizeName = r.OrganizeName, Email = r.Email, PhoneNumber = r.Phone, Comment = r.Comment,
                DownloadCode = r.DownloadCodeType == DownloadCodeType.SenderOwnSetting ? r.DownloadCode : null,
                DownloadCodePhoneNumber = r.DownloadCodeType == DownloadCodeType.SMSAutoIssuance ? r.DownloadCodePhoneNumber : null,
                DocumentList = r.ListDocuments?.Select(d => new ReceiverDocumentSendingOption { TemplateDocumentsId = d.DocumentId, IsSend = d.SelectedSendSetting?.Value }).ToArray(),
            }).ToArray(),
            FillFieldList = FillFields.Select(f => new FillFieldList
            {
                FillFieldId = f.FillFieldId, Checked = f.Checked,
                Comment = f.InsertItemId != null && values.TryGetValue(f.InsertItemId, out var value) && !string.IsNullOrEmpty(value) ? value : f.Comment,
            }).ToArray(),
            FolderList = Folders.Select(f => new FolderList { Id = f.FolderId }).ToArray(),
        };
    }
}
