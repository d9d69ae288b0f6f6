/*
 * Sets up the document detail page's layout. InitLayout picks a branch from DocumentInfo.Status
 * and Type, the signer-change flag and whether an access code is expected, and each branch sets
 * the visibility flags, the bottom button text and whether the button is enabled. For envelopes,
 * several branches fetch the workflow and build the approver list from it. The contract-seal
 * signer-change branch first reads the current user's role and candidate signers through the
 * profile service, and falls back to the expired-envelope layout when that gives no result. The
 * expected access code comes from the detail DTO or from this signer's in-charge entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.ApiDefinitions.Workflow;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.Workflow;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.ViewModel.Bases;

namespace AgreeApp.Views.ViewModel.DocumentDetail
{
    public partial class DocumentDetailPageViewModel : ViewModelBase, ISubmenu
    {
        #region private method
        /// <summary>
        /// Takes one of three paths that exclude each other: an expected access code, then a
        /// pending signer change, then the signing layout. Each path returns before the next, so
        /// the checks must keep this order.
        /// </summary>
        private async Task LayoutEnvelopeExpired()
        {
            var hasAccessCode = HasAccessCode();
            VisibleAccessCode = hasAccessCode;
            // This is assigned after VisibleAccessCode so it reads the new value: the submenu
            // shows only for envelope groupings when no access code field is visible.
            VisibleSubmenu = DocumentInfo is
            {
                GroupingType: DocumentGroupingType.Envelope
            } && !VisibleAccessCode;
            // A null flag from the DTO counts as no signer change.
            var isSignerChange = SignerChangeFromDto ?? false;
            IsSignerChange = isSignerChange;
            var currentDocumentExpiration = DocumentInfo.IsExpired;
            //self processes
            if (hasAccessCode)
            {
                if (IsDocument) VisibleListSigners = false;
                else if (IsEnvelope)
                {
                    VisibleDocumentList = false;
                    var workflow = await GetWorkflow(DocumentInfo?.WorkflowId);
                    if (workflow != null) InitListApproversFromDto(workflow);
                }

                VisibleReAssign = VisibleSignerSelection = IsEnabledBottomButton = false;
                BottomButtonText = AppResources.DocumentDetail_btnSend;
                // The button is already disabled by the assignment above, so expiry here only adds
                // disabling the access code field, which InitLayout had enabled.
                if (currentDocumentExpiration == IsExpiration.Expired)
                {
                    IsEnabledAccessCode = IsEnabledBottomButton = false;
                }
                return;
            }
            //actions before send
            if (isSignerChange)
            {
                VisibleSignerSelection = true;
                if (IsDocument) VisibleListSigners = false;
                else if (IsEnvelope)
                {
                    VisibleDocumentList = false;
                    var workflow = await GetWorkflow(DocumentInfo?.WorkflowId);
                    if (workflow != null) InitListApproversFromDto(workflow);
                }
                VisibleReAssign = false;
                // Passing through -1 makes the assignment of 0 a change of value even when
                // SignerSelection was already 0.
                SignerSelection = -1;
                BottomButtonText = AppResources.DocumentDetail_btnSend;
                SignerSelection = 0;
                return;
            }
            //action after send or Self-Sign
            if (IsDocument)
            {
                VisibleListSigners = true;
                BottomButtonText = AppResources.DocumentDetail_btnSign;
            }
            else if (IsEnvelope)
            {
                VisibleDocumentList = true;
                var workflow = await GetWorkflow(DocumentInfo?.WorkflowId);
                if (workflow != null) InitListApproversFromDto(workflow);
                // This replaces the visibility set by InitListApproversFromDto, so approvers show
                // only when the current user is among them. It also runs when the workflow could
                // not be loaded, against the list already held.
                ShowListApproversIfContainsCurrentUser();
                BottomButtonText = AppResources.DocumentDetail_btnSign;
            }
            VisibleReAssign = VisibleSignerSelection = false;
            IsEnabledBottomButton = true;

            // The button enabled just above is disabled again for an expired document, while the
            // Sign text stays.
            if (currentDocumentExpiration == IsExpiration.Expired)
            {
                SetLayoutExpiredSelfSign();
            }
        }


        /// <summary>
        /// The My Number branch never offers an access code or a signer change. The lists are shown
        /// and the button is enabled with the My Number signing text.
        /// </summary>
        private async Task LayoutMyNumberPortalExpired()
        {
            VisibleSubmenu = DocumentInfo is
            {
                GroupingType: DocumentGroupingType.Envelope
            };
            VisibleAccessCode = VisibleReAssign = VisibleSignerSelection = false;
            IsSignerChange = false;
            if (IsDocument)
            {
                VisibleListSigners = true;
            }
            else if (IsEnvelope)
            {
                VisibleDocumentList = true;
                var workflow = await GetWorkflow(DocumentInfo?.WorkflowId);
                if (workflow != null) InitListApproversFromDto(workflow);
                ShowListApproversIfContainsCurrentUser();
            }

            IsEnabledBottomButton = true;
            BottomButtonText = AppResources.DocumentDetail_btnSignWithMyNumber;
        }
        /// <summary>
        /// Returns true only for the six listed roles, and the signer-change layout is set on that
        /// path. A failed user lookup, a null role or any other role returns false, and InitLayout
        /// then falls back to LayoutEnvelopeExpired. The submenu, signer selection and candidate
        /// list assigned here stay in place even on a false result.
        /// </summary>
        private async Task<bool> ValidateBeforeLayout()
        {
            var shouldChangeBottomButton = false;
            var userResponse = await GetCurrentUserInfo();

            if (userResponse?.Role is null)
            {
                return false;
            }

            VisibleSubmenu = DocumentInfo is
            {
                GroupingType: DocumentGroupingType.Envelope
            };

            VisibleSignerSelection = true;
            if (IsEnvelope)
            {
                // Envelope candidates only need to be signers, while a single document also needs
                // a certification.
                await GetSignableUsers();
            }
            else if (IsDocument)
            {
                await GetCertifiedUsers();
            }
            
            // CertifiedUsers has just been replaced, so the picker's enabled state is announced
            // again.
            RaisePropertyChanged(nameof(EnabledCertifiedUsersPicker));

            // These roles cannot sign and may only hand the document on.
            if (userResponse.Role == UserRole.Manager
                || userResponse.Role == UserRole.DocsManager
                || userResponse.Role == UserRole.DocsViewer)
            {
                shouldChangeBottomButton = true;
                InitChangeSignerOnlyRealSeal();
            }
            else if (userResponse.Role == UserRole.ManagerAndSigner
                || userResponse.Role == UserRole.DocsManagerAndSigner
                || userResponse.Role == UserRole.Signer)
            {
                // The shown implementation returns true on both of its paths.
                shouldChangeBottomButton = await InitChangeSignerAndSignRealSeal();
            }
            return shouldChangeBottomButton;
        }
        /// <summary>
        /// Chooses the layout from the status and type: signing layouts while it is the user's
        /// turn, re-request for the sender of a request still out, otherwise viewing.
        /// </summary>
        private async Task InitLayout()
        {
            // Defaults that every branch starts from; the branches below override them.
            IsEnabledAccessCode = IsEnabledReAssign = true;
            VisibleListSigners = IsDocument;
            VisibleDocumentList = IsEnvelope;
            switch (DocumentInfo.Status)
            {
                // Case order matters: the guarded CorrespondenceRequired cases must come before
                // the bare one, or they would never be reached.
                case DocumentState.CorrespondenceRequired when DocumentInfo.Type == DocumentType.MyNumber:
                    await LayoutMyNumberPortalExpired();
                    return;
                case DocumentState.CorrespondenceRequired when DocumentInfo.Type == DocumentType.ContractSeal && SignerChangeFromDto == true && !HasAccessCode():
                    if (!await ValidateBeforeLayout())
                        await LayoutEnvelopeExpired();
                    return;
                case DocumentState.CorrespondenceRequired:
                    await LayoutEnvelopeExpired();
                    return;
                // Only a sender who is not also a signer gets the re-request button. A sender who
                // also signs, or any other user, falls to the default branch and sees a disabled
                // button while the request is out.
                case DocumentState.Requesting when GetUserType() == UserType.Requester:
                    InitLayoutDetailNull();
                    BottomButtonText = AppResources.DocumentDetail_btnReRequestSignature;
                    break;
                default:
                    InitLayoutDetailNull();
                    IsEnabledBottomButton = DocumentInfo.Status != DocumentState.Requesting;
                    break;
            }
            // Only the branches that break reach this point; the branches that return load the
            // workflow themselves where they need it.
            var workflow = IsEnvelope ? await GetWorkflow(DocumentInfo.WorkflowId) : null;
            if (workflow != null) InitListApproversFromDto(workflow);
        }

        /// <summary>
        /// The viewing layout: lists only, no access code or signer change.
        /// </summary>
        private void InitLayoutDetailNull()
        {
            VisibleAccessCode = VisibleSignerSelection = VisibleReAssign = IsSignerChange = false;
            VisibleListSigners = IsDocument;
            VisibleDocumentList = VisibleSubmenu = IsEnvelope;
            BottomButtonText = AppResources.DocumentDetail_btnCheckTheDocument;
            IsEnabledBottomButton = true;
        }

        /// <summary>
        /// An expired document can no longer be signed: the button stays and is disabled.
        /// </summary>
        private void SetLayoutExpiredSelfSign()
        {
            VisibleSignerSelection = VisibleReAssign = false;
            BottomButtonText = AppResources.DocumentDetail_btnSign;
            IsEnabledBottomButton = false;
        }

        /// <summary>
        /// A sender who also appears in ListSigners is RequestInSigner, a sender alone is
        /// Requester, and everyone else is Signer. For example, if SenderId and UserId are both
        /// "u1" and no signer has "u1", the result is Requester.
        /// </summary>
        private UserType GetUserType()
        {
            var isSender = DocumentInfo?.SenderId == UserInfo?.UserId;
            var isSigner = ListSigners.Any(s => s.UserId == UserInfo?.UserId);
            return isSender ? (isSigner ? UserType.RequestInSigner : UserType.Requester) : UserType.Signer;
        }

        /// <summary>
        /// The detail's code wins. Only a null code falls through to the in-charge signer entry,
        /// while an empty one does not, and HasAccessCode then reports false.
        /// </summary>
        private string ExpectedAccessCode => _documentDetailDto?.Detail?.AccessCode ?? GetThisSignerFromInChargeSigners()?.AccessCode;

        private bool HasAccessCode() => !string.IsNullOrEmpty(ExpectedAccessCode);

        /// <summary>
        /// True without an access code or when the typed one matches; a wrong code is told.
        /// </summary>
        private bool ValidateAccessCode()
        {
            if (!HasAccessCode() || AccessCode == ExpectedAccessCode)
                return true;
            // The alert is not awaited, so false is returned while the dialog is still showing.
            _ = _pageDialogService.DisplayAlertAsync(string.Empty, AppResources.DocumentDetail_AccessCodeIncorrect, AppResources.Close);
            return false;
        }

        /// <summary>
        /// Returns null for an empty id or a non-OK status, and unlike SearchUsers it shows no
        /// error.
        /// </summary>
        private async Task<WorkflowGetDto> GetWorkflow(string workflowId)
        {
            if (string.IsNullOrEmpty(workflowId))
                return null;
            var dto = await _workflowService.GetWorkflow(new WorkflowGetRequest { WorkflowId = workflowId }, CancellationToken.None);
            return dto.IsStatusOk ? dto : null;
        }

        private void InitListApproversFromDto(WorkflowGetDto workflow)
        {
            // The approver list is shown when it has at least one entry.
            ListApprovers = ApproverInfoModel.FromWorkflow(workflow.Result);
            VisibleListApprovers = ListApprovers.Count > 0;
        }

        private void ShowListApproversIfContainsCurrentUser()
        {
            VisibleListApprovers = ListApprovers.Any(a => a.UserId == MemoryStorage.Instance.UserId);
        }

        private async Task<UserInfo> GetCurrentUserInfo()
        {
            var users = await SearchUsers(new UserSearchRequest { UserId = MemoryStorage.Instance.UserId });
            // Null when the search failed or matched no user.
            return users?.FirstOrDefault();
        }

        /// <summary>
        /// An OK response with no result gives an empty list. A failure is reported through
        /// ProcessErrorAsync and gives null, so callers can tell "none found" from "failed".
        /// </summary>
        private async Task<List<UserInfo>> SearchUsers(UserSearchRequest request)
        {
            var dto = await _profileService.GetAllUsers(request, CancellationToken.None);
            if (dto.IsStatusOk)
                return dto.Result?.ListUsers ?? new();
            await ProcessErrorAsync(dto);
            return null;
        }

        /// <summary>
        /// In-house users who can sign an envelope, other than the current user.
        /// </summary>
        private async Task GetSignableUsers()
        {
            // A failed search is turned into an empty list, so the no-signers notice shows instead
            // of a null error.
            CertifiedUsers = (await SearchUsers(new UserSearchRequest { IsSigner = IsSigner.Specify }) ?? new()).Where(u => u.UserId != UserInfo?.UserId).ToList();
            VisibleNoInHouseSigners = CertifiedUsers.Count == 0;
        }

        /// <summary>
        /// In-house signers holding a digital certificate, other than the current user.
        /// </summary>
        private async Task GetCertifiedUsers()
        {
            CertifiedUsers = (await SearchUsers(new UserSearchRequest { IsSigner = IsSigner.Specify, IsCertification = IsCertification.Specified }) ?? new())
                .Where(u => u.UserId != UserInfo?.UserId).ToList();
            VisibleNoInHouseSigners = CertifiedUsers.Count == 0;
        }

        /// <summary>
        /// A user who may not sign can only hand the document to another signer.
        /// </summary>
        private void InitChangeSignerOnlyRealSeal()
        {
            // The picker is hidden and the selection is fixed, so the user cannot choose to sign
            // themself.
            IsSignerChange = true;
            VisibleSignerSelection = false;
            SignerSelection = 1;
            BottomButtonText = AppResources.DocumentDetail_btnSend;
            IsEnabledBottomButton = true;
        }

        /// <summary>
        /// A signer chooses between signing and handing over; without a valid certificate only
        /// handing over remains.
        /// </summary>
        private async Task<bool> InitChangeSignerAndSignRealSeal()
        {
            // A signer without a valid certificate gets the same hand-over-only layout as a
            // manager.
            if (!await CheckSignerHasValidDigitalCertification())
            {
                InitChangeSignerOnlyRealSeal();
                return true;
            }
            IsSignerChange = VisibleSignerSelection = true;
            SignerSelection = -1;
            SignerSelection = 0;
            BottomButtonText = AppResources.DocumentDetail_btnSend;
            IsEnabledBottomButton = true;
            return true;
        }

        private async Task<bool> CheckSignerHasValidDigitalCertification()
        {
            var users = await SearchUsers(new UserSearchRequest { UserId = MemoryStorage.Instance.UserId, IsCertification = IsCertification.Specified });
            // A null list from a failed search makes the lifted comparison false, so that case
            // counts as no certificate.
            return users?.Count > 0;
        }
        #endregion
    }
}
