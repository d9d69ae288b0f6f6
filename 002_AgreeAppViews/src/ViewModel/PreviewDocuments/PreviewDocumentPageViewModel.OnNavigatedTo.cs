/*
 * Reacts to navigation by checking the incoming parameters for a series of known keys, each
 * handled in its own if-block from top to bottom, so one call can act on several keys. Entry keys
 * (preview only, document detail, certificate conclusion) load the document and then hide the busy
 * cursor. Envelope sign info builds per-document checklists and signature sources. Keys returned
 * from child pages (images, files, imprint, PIN, driver license) update checklist state and re-run
 * CheckIsValidDone. Because the method is async void, the navigation framework does not wait for
 * these awaited loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using AgreeApp.Logics.ApiDefinitions;
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.PreviewDocuments;
using AgreeApp.Views.Util;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.DocumentDetail;
using AgreeApp.Views.ViewModel.UserRates;
using Microsoft.Maui.Graphics.Text;
using Prism.Events;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.PreviewDocuments;

public partial class PreviewDocumentPageViewModel : ViewModelBase, ISubmenu
{
    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        Current(parameters);
        // Entered only when the key exists and TryGetValue yields a list of attached images.
        if (parameters.ContainsKey("KeyAttachImage") && parameters.TryGetValue("KeyAttachImage", out List<AttachedImageModel> newListAttachedImageModel))
        {
            ImagesAttached = newListAttachedImageModel;
            // The image checklist entry counts as valid only for a non-null, non-empty list; an
            // empty list marks it invalid again.
            UpdateValidateCheckList(AttactImageCheckListKey, ImagesAttached != null && ImagesAttached.Count > 0);
        }

        if (parameters.ContainsKey("KeyListAttachMultiFile") && parameters.TryGetValue("KeyListAttachMultiFile", out List<AttachedFileModel> attachedFileModels))
        {
            AttachedFileModels = attachedFileModels;
            // The file list is replaced, so the derived IsDoneAttachFile flag is re-announced
            // before overall completion is rechecked.
            RaisePropertyChanged(nameof(IsDoneAttachFile));
            CheckIsValidDone();
        }

        // The parameter's value is not read; one empty PreviewDocumentModel is created per entry
        // already in _listDocument, e.g. three documents give three blank models.
        if (parameters.ContainsKey("KeyListDocuments"))
        {
            var count = _listDocument.Count;
            var listModelPreview = new PreviewDocumentModel[count];
            for (var i = 0; i < count; i++)
            {
                listModelPreview[i] = new();
            }

            // Later blocks index PreviewDocumentModels by document position, so this sizing must
            // happen before envelope sign info is applied.
            PreviewDocumentModels = [.. listModelPreview];
        }

        if (parameters.ContainsKey("KeyPreviewDocumentOnly"))
        {
            _navigatedToKey = "KeyPreviewDocumentOnly";
            DocumentModel = parameters.GetValue<DocumentManagementModel>("KeyPreviewDocumentOnly");

            // The early return skips every later key, including HideBusyCursor in this block.
            if (DocumentModel == null || string.IsNullOrEmpty(GetCurrentDocumentInfoId()))
            {
                await ProgressLogicDataFromDetailNotVaild();
                return;
            }

            // The submenu replaces the full-screen layout only when a SubmenuState was passed
            // alongside.
            if (parameters.ContainsKey("KeySubmenu") && parameters.TryGetValue("KeySubmenu", out SubmenuState submenuState))
            {
                _submenuState = submenuState;
                VisibleFullScreen = false;
                VisibleSubmenu = true;
            }

            await DocumentGetAll(GetCurrentDocumentInfoId());
            // Preview-only mode hides the bottom action buttons.
            HideBottomButton = true;
            UpdateButtonDownloadVisibility();
            HideBusyCursor();
        }

        if (parameters.ContainsKey("DocumentDetail"))
        {
            _navigatedToKey = "DocumentDetail";
            FirebaseUtil.LogScreenViewIfNeed(parameters, _analyticsService, "preview_screen");
            if (parameters.ContainsKey("KeySubmenu") && parameters.TryGetValue("KeySubmenu", out SubmenuState submenuState))
            {
                _submenuState = submenuState;
                // The null-conditional check skips the flag when the passed state is null; only
                // in-person signing marks the preview screen.
                if (_submenuState?.IsInPerson == IsInpersonSignature.Yes)
                {
                    _submenuState.IsInScreenPreviewDocument = true;
                }
                VisibleFullScreen = false;
                VisibleSubmenu = true;
            }

            await ProgressLogicWhenGotoFromDocumentDetail(parameters);
            UpdateButtonDownloadVisibility();
            HideBusyCursor();
        }

        // The cancel flag is forwarded to the root page's OnNavigatedTo instead of being handled
        // here.
        if (parameters.ContainsKey("CancelSignatureComplete"))
        {
            var naviParam = new NavigationParameters();
            naviParam.Add("CancelSignatureComplete", true);
            await _navigationInternalService.GoBackToRootInvokeCurrentPageOnNavigatedToAsync(naviParam);
        }

        if (parameters.ContainsKey("KeyCertificateConclusion"))
        {
            DocumentModel = parameters.GetValue<DocumentManagementModel>("KeyCertificateConclusion");
            if (DocumentModel == null || string.IsNullOrEmpty(GetCurrentDocumentInfoId()))
            {
                await ProgressLogicDataFromDetailNotVaild();
                return;
            }

            _navigatedToKey = "KeyCertificateConclusion";
            SetCurrentDocumentSigner();
            var controlNumber = string.Empty;
            // For any grouping type other than Document or Envelope, controlNumber stays empty and
            // GetSignerReport receives an empty string.
            switch (DocumentModel.GroupingType)
            {
                case DocumentGroupingType.Document:
                    controlNumber = DocumentModel.ControlNumber;
                    break;
                case DocumentGroupingType.Envelope:
                    // An envelope takes the control number from the signer details of the
                    // currently selected document.
                    controlNumber = GetCurrentDocumentDataForEnvelope().DetailListSignersInfo.ControlNumber;
                    break;
            }

            await GetSignerReport(controlNumber);
            HideBottomButton = true;
            UpdateButtonDownloadVisibility();
            HideBusyCursor();
        }

        if (parameters.ContainsKey("KeyEnvelopeSignInfo"))
        {
            // Nothing happens for this key unless envelope sign info is already loaded and the
            // document still needs correspondence.
            if (_envelopeSignInfoDto != null &&
                DocumentModel?.Status == DocumentState.CorrespondenceRequired)
            {
                if (_signInfo != null &&
                    !string.IsNullOrEmpty(_signInfo.Name))
                {
                    // Names longer than 32 characters are cut to their first 32, e.g. a
                    // 40-character name keeps characters 0 to 31.
                    var name = _signInfo.Name.Length <= 32
                                ? _signInfo.Name
                                : _signInfo.Name.Substring(0, 32);
                    DocumentStorage.Instance.UpdateSignImage(new SignImageModel { TextCreationImprint = name }, true);
                }

                // Invisible signature is switched on only when the envelope is not mixed and at
                // least one of its documents uses it.
                if (!_envelopeSignInfoDto.IsMixedInvisibleAndNotInvisible)
                {
                    //Check document use invisible signature
                    if (_envelopeSignInfoDto.EnvelopeSignInfoDtos.Any(x =>
                            x.IsInvisibledSignature == IsInvisibledSignature.InvisibleSignature))
                    {
                        IsInvisibledSignature = IsInvisibledSignature.InvisibleSignature;
                    }
                }

                //If the document is true and inperson SMS, display the item to send a copy
                if (IsSigningInpersonSignature &&
                    _envelopeSignInfoDto.InPersonSkipSignerAddress !=
                    InPersonSkipSignerAddress.SkipSignerAddress)
                {
                    IsVisibleInPersonSendCopy = true;
                    IsShowInPersonSendCopy = true;
                    CacheSendCopyInfo();
                }

                //Show upload attachment
                if (_envelopeSignInfoDto.UseUploadAttachment == UseUploadAttachment.UseUploadAttachment)
                {
                    // Whether the attachment is required comes from a separate flag from whether
                    // it is shown.
                    VisibleAttachFile = _envelopeSignInfoDto.UseUploadAttachment == UseUploadAttachment.UseUploadAttachment;
                    AttachFileRequired = _envelopeSignInfoDto.UploadAttachmentRequired == UploadAttachmentRequired.Required;
                }

                for (var index = 0; index < _envelopeSignInfoDto.EnvelopeSignInfoDtos.Count; index++)
                {
                    // Pairs each envelope document with the preview model at the same index, so
                    // PreviewDocumentModels needs at least as many entries as
                    // EnvelopeSignInfoDtos.
                    var previewDocumentModel = PreviewDocumentModels[index];
                    var envelopeSignInfoDto = _envelopeSignInfoDto.EnvelopeSignInfoDtos[index];
                    var sourceSignatures = previewDocumentModel.SourceSignatures;
                    // A new list is built from the model's checklist, and the helper calls below
                    // add to it; the model only sees the result when CheckLists is reassigned
                    // further down.
                    var checkLists = new List<CheckListModel>(previewDocumentModel.CheckLists);
                    previewDocumentModel.IsInvisibledSignature = envelopeSignInfoDto.IsInvisibledSignature;
                    if (envelopeSignInfoDto.FreeTextFields != null)
                    {
                        foreach (var freeTextField in envelopeSignInfoDto.FreeTextFields)
                        {
                            // Free text, checkbox, additional signature and date fields all go
                            // through the same helper, which fills signature sources and checklist
                            // entries by ref.
                            InitSourceSignaturesAndCheckList(ref sourceSignatures, ref checkLists, freeTextField);
                        }
                    }

                    if (envelopeSignInfoDto.CheckBoxFields != null)
                    {
                        foreach (var freeTextField in envelopeSignInfoDto.CheckBoxFields)
                        {
                            InitSourceSignaturesAndCheckList(ref sourceSignatures, ref checkLists, freeTextField);
                        }
                    }

                    if (envelopeSignInfoDto.AdditionalSignatureFields != null)
                    {
                        foreach (var freeTextField in envelopeSignInfoDto.AdditionalSignatureFields)
                        {
                            InitSourceSignaturesAndCheckList(ref sourceSignatures, ref checkLists, freeTextField);
                        }
                    }

                    if (envelopeSignInfoDto.DateFields != null)
                    {
                        foreach (var freeTextField in envelopeSignInfoDto.DateFields)
                        {
                            InitSourceSignaturesAndCheckList(ref sourceSignatures, ref checkLists, freeTextField);
                        }
                    }

                    // A requested verification adds an obligatory image-attachment entry whose
                    // validity reflects the images attached so far; it shares the key that the
                    // KeyAttachImage branch updates.
                    if (envelopeSignInfoDto.IsVerificationUse == VerificationUseType.Requested)
                    {
                        var checkListModel = new CheckListModel
                        {
                            HasCodeKey = AttactImageCheckListKey,
                            IsVaild = ImagesAttached != null && ImagesAttached.Count > 0,
                            Obligatory = true,
                            Title = AppResources.NotEntered,
                            Description = AppResources.ImageAttachmentCheckList
                        };
                        checkLists.Add(checkListModel);
                    }

                    previewDocumentModel.VerificationUseType = envelopeSignInfoDto.IsVerificationUse;
                    previewDocumentModel.CheckLists = new(checkLists);

                    // One summary row per document: valid only if all its entries are valid,
                    // obligatory if any is; a document with no entries counts as valid and not
                    // obligatory.
                    CheckListsAll.Add(new()
                    {
                        Title = AppResources.Incompleted,
                        Description = envelopeSignInfoDto.DocumentName,
                        IsVaild = previewDocumentModel.CheckLists.All(x => x.IsVaild),
                        Obligatory = previewDocumentModel.CheckLists.Any(x => x.Obligatory)
                    });
                }

                // Replaces the collection with a new instance holding the same items, so bindings
                // get a fresh object after the per-document additions.
                SourceSignatures = new(SourceSignatures);
                // Completion is rechecked after all documents are processed, and the dependent
                // display properties are then announced together.
                CheckIsValidDone();
                RaisePropertyChanged(nameof(CheckLists));
                RaisePropertyChanged(nameof(VerificationUseType));
                RaisePropertyChanged(nameof(VisibleChecklistDriverLicense));
                RaisePropertyChanged(nameof(CompletedChecklistDriverLicense));
                RaisePropertyChanged(nameof(VisibleIncompleteChecklistDriverLicenseLabel));
                RaisePropertyChanged(nameof(IsSigningInpersonSignature));
                RaisePropertyChanged(nameof(CompletedChecklistInPersonSendCopy));
                RaisePropertyChanged(nameof(UseSpacingTopAndListDocument));
                RaisePropertyChanged(nameof(VisibleDocumentStorage));
                UpdateButtonDownloadVisibility();
            }
        }

        if (parameters.ContainsKey("KeyImprintSelected"))
        {
            if (parameters.TryGetValue("KeyImprintSelected", out SignImageModel signImageSelect))
            {
                // Storage receives a shallow copy, while the working signature and the main
                // signature field keep the selected instance itself.
                DocumentStorage.Instance.UpdateSignImage(signImageSelect.ShallowCopy(), false);

                // Only an imprint flagged as the main signature replaces the remembered main
                // signature.
                if (signImageSelect.IsMainSignature)
                {
                    _mainSignatureInfo = signImageSelect;
                }
                _signatureWorking.MainSignatureInfo = signImageSelect;

                var imageSource = await Base64Utilities.ImageSourceToBase64(signImageSelect.SignImage);
                var base64 = _platformInfoService.AdjsutOrentionImage(imageSource);

                // Pushes the chosen image into the signature sources tied to the working
                // signature.
                UpdateSignaturesSource(_signatureWorking, signImageSelect.SignImage);
            }
        }

        if (parameters.ContainsKey("KeyPinCodeValidatedInvisibleSignature"))
        {
            if (parameters.TryGetValue("KeyPinCodeValidatedInvisibleSignature", out bool keyPinCodeValidatedInvisibleSignature))
            {
                // The PIN result from the invisible-signature flow feeds the completion check
                // directly.
                ValidatedPinCode = keyPinCodeValidatedInvisibleSignature;
                CheckIsValidDone();
            }
        }

        if (parameters.ContainsKey("KeyDriverLicenseSucceed"))
        {
            // A successful license check hides both the attach control and its separator, then
            // refreshes the checklist labels and completion state.
            VisibleAttachDriverLicense = VisibleSeparatorDriverLicense = false;
            RaisePropertyChanged(nameof(CompletedChecklistDriverLicense));
            RaisePropertyChanged(nameof(VisibleIncompleteChecklistDriverLicenseLabel));
            CheckIsValidDone();
        }


        if (parameters.ContainsKey("SignatureCompleted"))
        {
            // The review prompt appears only the first time; UpdateUserRateShown below makes later
            // completions take the else branch.
            if (!await CheckUserRateShown())
            {
                FirebaseUtil.LogScreenViewIfNeed(parameters, _analyticsService, "review_screen");
                //Check & Show popup
                if (await _extendedPageDialogService.DisplayAlertAsync(null, AppResources.OBRELINSignHelpQuestion, AppResources.RepsoneNo, AppResources.RepsoneOK))
                {
                    _analyticsService.LogUserAction("review_screen", "button_no");
                    await _navigationService.PushAsync<ContactPopupViewModel>(true);
                }
                else
                {
                    _analyticsService.LogUserAction("review_screen", "button_yes");
                    await _navigationService.PushAsync<ThanksPopupViewModel>(true);
                }

                await UpdateUserRateShown();
            }
            else
            {
                // The signed document is put into the shared signed parameters before going back,
                // with the status the signing left on the server (others may still have to sign),
                // so the previous page receives it.
                DocumentModel.Status = await GetLatestStatus();
                _signedParameters.Add("SignatureCompleted", DocumentModel);
                await _navigationService.GoBackAsync(_signedParameters);
            }
        }

        if (parameters.ContainsKey("KeySigningInPerson"))
        {
            // In-person signing starts the signing request as soon as this key arrives.
            await SendSignetRequest();
        }
    }
}
