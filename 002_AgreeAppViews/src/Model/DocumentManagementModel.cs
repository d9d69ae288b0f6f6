/*
 * Holds one row of the document list and builds it from either an envelope search result or a
 * contract search result. Each factory fills the fields and then calls RefreshIconAndStatus, so
 * Icon and ExpirationStatus match Status and IsExpired when the row is created. Only Status, Icon
 * and ExpirationStatus raise change notifications, through Prism's SetProperty. The other
 * properties are plain auto-properties, so bound views are not told when they change. Changing
 * Status or IsExpired later leaves the icon and text as they were until RefreshIconAndStatus is
 * called again.
 */
using AgreeApp.Logics.ApiDefinitions.Contract;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using Prism.Mvvm;

namespace AgreeApp.Views.Model
{
    /// <summary>
    /// One row of the document list, handed on to the document detail ("DocumentDetail") and the
    /// screens after it.
    /// </summary>
    public class DocumentManagementModel : BindableBase
    {
        /// <summary>
        /// Backing fields for the three properties that notify; SetProperty writes them and raises
        /// PropertyChanged only when the new value differs.
        /// </summary>
        private DocumentState? _status;
        private string _icon;
        private string _expirationStatus;

        public string EnvelopeId { get; set; }

        public string DocumentId { get; set; }

        public string DocumentInfoId { get; set; }

        public string ControlNumber { get; set; }

        public string DocumentName { get; set; }

        public string EnvelopeName { get; set; }

        public string Sender { get; set; }

        public string SenderId { get; set; }

        /// <summary>
        /// Holds the envelope's creation time for envelope rows and the sent time for contract
        /// rows.
        /// </summary>
        public DateTime? UpdatedTimeDisplay { get; set; }

        public DocumentGroupingType GroupingType { get; set; }

        public DocumentType Type { get; set; }

        public IsExpiration IsExpired { get; set; }

        public IsInpersonSignature IsInpersonSignature { get; set; }

        public bool IsDisplayInPerson => IsInpersonSignature == IsInpersonSignature.Yes;

        public IsManaged IsManaged { get; set; }

        public string WorkflowId { get; set; }

        public string WorkflowToken { get; set; }

        /// <summary>
        /// Only FromEnvelope fills this; contract rows leave it null, and SubmenuUtils reads it to
        /// detect a declined envelope.
        /// </summary>
        public EnvelopeSearchStatus? EnvelopeStatus { get; set; }

        /// <summary>
        /// The setter notifies but does not recompute Icon or ExpirationStatus.
        /// </summary>
        public DocumentState? Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        public string Icon
        {
            get => _icon;
            set => SetProperty(ref _icon, value);
        }

        public string ExpirationStatus
        {
            get => _expirationStatus;
            set => SetProperty(ref _expirationStatus, value);
        }

        /// <summary>
        /// Sets the icon and the status text (marked when expired) from Status and IsExpired.
        /// </summary>
        public void RefreshIconAndStatus()
        {
            // A null Status and any state other than the three named ones fall to the suspended
            // icon, as do the labels below.
            Icon = Status switch
            {
                DocumentState.CorrespondenceRequired => "status_action_required",
                DocumentState.Requesting => "status_requesting",
                DocumentState.Completed => "status_completed",
                _ => "status_suspended",
            };
            var statusText = Status switch
            {
                DocumentState.CorrespondenceRequired => AppResources.DocState_CorrespondenceRequired,
                DocumentState.Requesting => AppResources.DocState_Requesting,
                DocumentState.Completed => AppResources.DocState_Completed,
                _ => AppResources.DocState_Suspended,
            };
            // For example, Status Completed with IsExpired Expired gives the completed label
            // followed by the expired label in parentheses; any other IsExpired value gives the
            // bare label.
            ExpirationStatus = IsExpired == IsExpiration.Expired ? $"{statusText} ({AppResources.ContractState_Expired})" : statusText;
        }

        /// <summary>
        /// Every property is a string, an enum or a nullable value, so setting a property on the
        /// copy leaves the original unchanged.
        /// </summary>
        public DocumentManagementModel ShallowCopy() => (DocumentManagementModel)MemberwiseClone();

        public static DocumentManagementModel FromEnvelope(EnvelopeSearch envelope)
        {
            // DocumentName and EnvelopeName both take the envelope name, and only a FaceToFace
            // sign type marks the row as in-person.
            var document = new DocumentManagementModel
            {
                EnvelopeId = envelope.EnvelopeId,
                DocumentId = envelope.DocumentId,
                DocumentInfoId = envelope.DocumentInfosId,
                ControlNumber = envelope.ControlNumber,
                DocumentName = envelope.EnvelopeName,
                EnvelopeName = envelope.EnvelopeName,
                Sender = envelope.CreateByName,
                SenderId = envelope.CreatedBy,
                UpdatedTimeDisplay = envelope.CreatedAt,
                GroupingType = EnumHelper.GetGrouppingType(envelope),
                Type = EnumHelper.ConvertEnumSignTypeToDocumentType(envelope.SignType, envelope.IsManaged),
                IsExpired = envelope.IsExpired,
                IsInpersonSignature = envelope.SignType == SignType.FaceToFace ? IsInpersonSignature.Yes : IsInpersonSignature.No,
                IsManaged = envelope.IsManaged,
                WorkflowId = envelope.WorkflowId,
                WorkflowToken = envelope.WorkflowToken,
                EnvelopeStatus = envelope.EnvelopeStatus,
                Status = envelope.Status,
            };
            // The object initializer only sets Status and IsExpired, so the derived icon and text
            // are filled here.
            document.RefreshIconAndStatus();
            return document;
        }

        /// <summary>
        /// A contract row (display mode ver2), shown with the document state its contract state
        /// falls under; its UUID is the envelope's id (the web's /contracts/{id}), which the detail opens.
        /// </summary>
        public static DocumentManagementModel FromContract(ContractSearch contract)
        {
            // Fields with no contract counterpart (DocumentId, SenderId, the workflow fields,
            // EnvelopeStatus, Type, IsManaged, IsInpersonSignature) keep their defaults. Contract
            // states not listed in the switch, SignatureExpired among them, become Suspended. An
            // expired contract is therefore shown with the suspended label plus the expired mark.
            var document = new DocumentManagementModel
            {
                EnvelopeId = contract.UUID,
                ControlNumber = contract.ContractNumber,
                DocumentName = contract.EnvelopeName,
                EnvelopeName = contract.EnvelopeName,
                Sender = contract.AssigneeName,
                UpdatedTimeDisplay = contract.SentAt,
                GroupingType = DocumentGroupingType.Envelope,
                IsExpired = contract.Status == ContractState.SignatureExpired ? IsExpiration.Expired : IsExpiration.NotExpired,
                Status = contract.Status switch
                {
                    ContractState.ApprovalRequired or ContractState.SignatureRequired => DocumentState.CorrespondenceRequired,
                    ContractState.WaitingForApproval or ContractState.WaitingForSignature or ContractState.WaitingForProcessing => DocumentState.Requesting,
                    ContractState.SignatureComplete => DocumentState.Completed,
                    _ => DocumentState.Suspended,
                },
            };
            // Same reason as in FromEnvelope: derive Icon and ExpirationStatus once Status and
            // IsExpired are set.
            document.RefreshIconAndStatus();
            return document;
        }
    }
}
