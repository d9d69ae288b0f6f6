using AgreeApp.Logics.ApiDefinitions.Profile.Responses;
using AgreeApp.Logics.ApiDefinitions.Registration.Responses;
using AgreeApp.Logics.Entities.DocumentEntity;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Messages;
using AgreeApp.Logics.Responses;
using AgreeApp.Logics.Responses.Foundation;
using AgreeApp.Logics.Service.DocumentRelations;
using AgreeApp.Logics.Service.Interfaces.DocumentRelations;
using AgreeApp.Logics.Service.Interfaces.SignatureService;
using AgreeApp.Logics.Service.Interfaces.Workflow;
using AgreeApp.Logics.Service.SignatureService;
using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Service.Interfaces.Profile;
using AgreeApp.ResourcesFiles.Resources;
using AgreeApp.Views.Common;
using AgreeApp.Views.Common.Others;
using AgreeApp.Views.Extensions;
using AgreeApp.Views.Model;
using AgreeApp.Views.Popup;
using AgreeApp.Views.Popup.WarningPopup;
using AgreeApp.Views.View;
using AgreeApp.Views.View.ApproverSettings;
using AgreeApp.Views.View.Certification;
using AgreeApp.Views.View.DocumentDetail;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.DocumentDetail.Popups;
using AgreeApp.Views.ViewModel.DocumentDetail.Popups.Certificate;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Prism.AppModel;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Navigation;
using System.Web;
using AgreeApp.ResourcesFiles.Resources.CommonCodeResources;
using AgreeApp.Logics.ApiDefinitions.OperationHistory;
using AgreeApp.Views.ViewModel.DocumentDetail.Popups.AccessCode;
using AgreeApp.Logics.ApiDefinitions.AccessCode.Response;
using AgreeApp.Logics.ApiDefinitions.DocumentRelations.Response;
using System.Text.Json;
using AgreeApp.Views.ViewModel.DocumentList.Popups;
using AgreeApp.Views.ViewModel.DocumentDetail.Popups.ChangeSigner;
using AgreeApp.Views.ViewModel.DocumentDetail.Popups.DefaultSignerDisplay;
using AgreeApp.Views.ViewModel.DocumentDetail.Popups.WithdrawalDeclare;
using AgreeApp.Logics.Service.Interfaces.AuditDocument;
using AgreeApp.Logics.Service.Interfaces.SampleDocument;
using AgreeApp.Views.ViewModel.DocumentDetail.Popups.ApprovalDeny;
using AgreeApp.Views.ViewModel.DocumentDetail.Popups.ApprovalSelfWithdraw;
using AgreeApp.Views.ViewModel.DocumentDetail.Popups.SchemSelection;

namespace AgreeApp.Views.ViewModel.DocumentDetail
{
    public partial class DocumentDetailPageViewModel : ViewModelBase, ISubmenu
    {
        #region private method
        /// <summary>
        /// Lays out the screen in priority order: access code first, then signer change, then the
        /// sign-after-send or self-sign layout.
        /// </summary>
        private async Task LayoutEnvelopeExpired()
        {
            var hasAccessCode = HasAccessCode();
            VisibleAccessCode = hasAccessCode;
            // The submenu appears only for personal documents, and only while access-code entry is
            // hidden.
            VisibleSubmenu = DocumentInfo is
            {
                GroupingType: DocumentGroupingType.Personal
            } && !VisibleAccessCode;
            // A missing signer-change flag counts as no signer change.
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
                    // If no workflow is returned, the approver list is left as it was.
                    var workflow = await GetWorkflow(DocumentInfo?.WorkflowId);
                    if (workflow != null) InitListApproversFromDto(workflow);
                }

                // With an access code, the button is disabled until the code is entered, even
                // though it reads "send".
                VisibleReAssign = VisibleSignerSelection = IsEnabledBottomButton = false;
                BottomButtonText = AppResources.DocumentDetail_btnSend;
                if (currentDocumentExpiration == IsExpiration.Expired)
                {
                    IsEnabledAccessCode = IsEnabledBottomButton = false;
                }
                // Returning here skips both the signer-change layout and the expired self-sign
                // layout, so an expired document with an access code keeps code entry and the
                // button disabled.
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
                // Passing through -1 makes the following assignment of 0 a real value change even
                // when the selection was already 0.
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
                ShowListApproversIfContainsCurrentUser();
                BottomButtonText = AppResources.DocumentDetail_btnSign;
            }
            VisibleReAssign = VisibleSignerSelection = false;
            IsEnabledBottomButton = true;

            // This runs last so the expired self-sign layout can override the visibility and
            // button state set above.
            if (currentDocumentExpiration == IsExpiration.Expired)
            {
                SetLayoutExpiredSelfSign();
            }
        }


        /// <summary>
        /// In the My Number portal layout, access code, reassignment and signer selection are
        /// always hidden, and the button is enabled whether or not the document is expired.
        /// </summary>
        private async Task LayoutMyNumberPortalExpired()
        {
            VisibleSubmenu = DocumentInfo is
            {
                GroupingType: DocumentGroupingType.Personal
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
        /// Returns false when there is no user or role. Real-seal roles always return true, signer
        /// roles return the result of InitChangeSignerAndSignRealSeal, and any other role returns
        /// false.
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
                GroupingType: DocumentGroupingType.Personal
            };

            // Signer selection is shown before the role is checked, so it stays visible even when
            // this returns false.
            VisibleSignerSelection = true;
            if (IsEnvelope)
            {
                await GetSignableUsers();
            }
            else if (IsDocument)
            {
                await GetCertifiedUsers();
            }
            
            // Raised after the user lists load, so the picker's enabled state is read again with
            // them.
            RaisePropertyChanged(nameof(EnabledCertifiedUsersPicker));

            if (userResponse.Role == UserRole.RealSealOnlyCertificate
                || userResponse.Role == UserRole.RealSealCloudCertificate
                || userResponse.Role == UserRole.BothRealSealCertificate)
            {
                shouldChangeBottomButton = true;
                InitChangeSignerOnlyRealSeal();
            }
            else if (userResponse.Role == UserRole.SignerOnlyCertificate
                || userResponse.Role == UserRole.SignerCloudCertificate
                || userResponse.Role == UserRole.BothSignerCertificate)
            {
                shouldChangeBottomButton = await InitChangeSignerAndSignRealSeal();
            }
            return shouldChangeBottomButton;
        }
        #endregion
    }
}
