/*
 * Helpers for the document preview page: building the signature overlays and the checklist that
 * decides when the page is complete, applying user edits to them, sizing fill-in text, checking
 * send-copy contacts, downloading the timestamped PDF, and tearing down.
 * InitializeSignatureSourcesAsync reads the navigation parameters, picks visible or invisible
 * signing, and builds SourceSignatures and CheckLists; envelopes merge these into the current
 * PreviewDocumentModel, while documents fetch extra fields and publish the lists directly. Each
 * checklist entry is tied to its overlay by the string form of the overlay's hash code, so
 * replacing an overlay means rewriting that key. Destroy cancels pending requests, resets the
 * shared singletons and deletes the local PDF copies.
 */
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Helper;
using AgreeApp.Logics.Service.Interfaces.Documents;
using AgreeApp.Views;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.DocumentDetail;
using System.Threading;
using AgreeApp.Logics.Service;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces;
using System.Resources;
using System.Net.Mail;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Util;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using AgreeApp.Logics.Service.Interfaces.Notifications;
using AgreeApp.Views.Page.PreviewDocuments;
using AgreeApp.Logics.Service.Interfaces.MyNumber;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Envelopes;
using Prism.Events;
using Prism.Navigation;
using System.Collections.ObjectModel;

namespace AgreeApp.Views.ViewModel.PreviewDocuments
{
    public partial class PreviewDocumentPageViewModel : ViewModelBase, ISubmenu
    {
        /// <summary>
        /// Applies one user edit to an overlay. The checklist entry is found by the hash of
        /// _signatureWorking, not of sourceCurrent, so _signatureWorking must already point at the
        /// item being edited. Checkboxes only change the entry's validity; free text and date
        /// fields are replaced by a copy so the list and the checklist key can be rebuilt.
        /// </summary>
        private void UpdateSignaturesSource(Model.PreviewDocuments.SignatureModel sourceCurrent, ImageSource imageSource = null, bool? isChecked = false,
           string? newText = null)
        {
            if (sourceCurrent == null)
                return;

            // update new 
            var source = SourceSignatures?.FirstOrDefault(t => t == sourceCurrent);
            // An overlay that is no longer in the list is ignored, and completion is not
            // rechecked.
            if (source == null)
                return;

            // Checklist keys hold the overlay's hash code as a string, set when the overlay was
            // registered or last replaced.
            var checkItem = CheckLists.FirstOrDefault(t => t.HasCodeKey == _signatureWorking.GetHashCode().ToString());

            switch (source.Type)
            {
                case SignatureType.CheckBox:
                    {
                        // A null isChecked means no change, and the method returns before
                        // CheckIsValidDone runs.
                        if (!isChecked.HasValue)
                            return;

                        checkItem.IsVaild = isChecked.Value;
                        break;
                    }
                case SignatureType.FreeText:
                case SignatureType.Date:
                    {
                        // A copy is edited instead of the original, so the replacement is a new
                        // object with its own hash code.
                        var newSource = Model.PreviewDocuments.SignatureModel.Copy(source);
                        if (source.Type == SignatureType.Date)
                        {
                            // A date edit with no image leaves the list and checklist untouched.
                            if (imageSource == null)
                            {
                                return;
                            }
                            newSource.Show = imageSource != null && !imageSource.IsEmpty;
                            newSource.Source = imageSource;
                        }
                        else
                        {
                            // Empty text turns multiline off and sets Show to false, so the
                            // checklist entry counts the field as not filled.
                            newSource.IsMultiline = !string.IsNullOrEmpty(newText);
                            newSource.Content = newText;
                            newSource.Show = !string.IsNullOrEmpty(newSource.Content);
                        }

                        // Remove and Add move the edited overlay to the end. The list is then
                        // wrapped in a new instance so that SourceSignatures receives a new
                        // reference, which a setter that compares references needs before it
                        // raises a change.
                        SourceSignatures.Remove(_signatureWorking);
                        SourceSignatures.Add(newSource);
                        SourceSignatures = new List<Model.PreviewDocuments.SignatureModel>(SourceSignatures);

                        // The key is moved to the new object's hash; without this the next edit of
                        // the same field would not find its checklist entry.
                        checkItem.HasCodeKey = newSource.GetHashCode().ToString();
                        checkItem.IsVaild = newSource.Show;

                        break;
                    }

            }
            // Completion is rechecked after every applied change.
            CheckIsValidDone();
        }
        /// <summary>
        /// Deletes both local PDF copies, the encrypted one under a fixed name and the one named
        /// after DocumentName. Files that do not exist are skipped.
        /// </summary>
        private void RemoveDocument()
        {
            var targetPathEncrypt = GetTargetFullPath($"PdfEncrypt.pdf");
            var targetPath = GetTargetFullPath(PdfFileName(DocumentName));

            if (File.Exists(targetPath))
                File.Delete(targetPath);

            if (File.Exists(targetPathEncrypt))
                File.Delete(targetPathEncrypt);
        }

        private DatePicker GetDatePicker()
        {
            // Looks up the control named "datePicker" on the page that GetOwnerPage returns.
            return GetOwnerPage.Invoke().FindByName<DatePicker>("datePicker");
        }
        private bool IsPreviewDocumentIndexValid(int index)
        {
            // Valid indexes run from 0 to Count - 1; with an empty list every index is rejected.
            return 0 <= index && index < PreviewDocumentModels.Count;
        }
        /// <summary>
        /// Floors the signature field's font size, or uses 10 when none is given, then enlarges
        /// large sizes. For example, 50.7 becomes 50, stays 50 off Android and becomes 52 on
        /// Android; 80 becomes 84 on either platform; anything below 48 is returned unchanged.
        /// </summary>
        private double CalculateFillFieldFontSizeFromSignatureFieldFontSize(double? signatureFieldFontSizeScale)
        {
            bool isAndroid = CommonUtilities.IsAndroidPlatform;
            double fillableFieldFontScale = signatureFieldFontSizeScale switch
            {
                not null => Math.Floor(signatureFieldFontSizeScale!.Value),
                _ => 10
            };
            if (!isAndroid)
            {
                fillableFieldFontScale += (fillableFieldFontScale switch
                {
                    >= 72 => 4,
                    >= 48 and < 72 => 0,
                    _ => 0,
                });
            }
            else if (isAndroid)
            {
                if (fillableFieldFontScale >= 48 && fillableFieldFontScale < 72)
                    fillableFieldFontScale += 2;
                else if (fillableFieldFontScale >= 72)
                    fillableFieldFontScale += 4;
            }
            return fillableFieldFontScale;
        }

        private bool ValidateInPersonSendCopyEmailAndSms()
        {
            // Both contacts are empty, so there is nothing to send a copy to.
            if (string.IsNullOrEmpty(EmailSendCopy) && string.IsNullOrEmpty(SMSSendCopy))
            {
                return false;
            }

            // Only the SMS number is filled in, so only the phone pattern is checked.
            if (string.IsNullOrEmpty(EmailSendCopy) && !string.IsNullOrEmpty(SMSSendCopy))
            {
                return _regexPhone.IsMatch(SMSSendCopy);
            }

            // Only the email is filled in, so only the email pattern is checked.
            if (!string.IsNullOrEmpty(EmailSendCopy) && string.IsNullOrEmpty(SMSSendCopy))
            {
                return _regexEmail.IsMatch(EmailSendCopy);
            }

            // Both are filled in, and both must match their patterns; a valid email with an
            // invalid number fails.
            return !string.IsNullOrEmpty(EmailSendCopy) && !string.IsNullOrEmpty(SMSSendCopy) && (_regexPhone.IsMatch(SMSSendCopy) && _regexEmail.IsMatch(EmailSendCopy));
        }

        /// <summary>
        /// Runs base teardown first, then clears the busy indicator, stops in-flight requests and
        /// finally releases state and files.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            HideBusyCursor();
            CancelApis();
            CleanUp();
        }

        private void CancelApis()
        {
            // Null-conditional calls allow for requests that were never started on this page.
            _getAllCts?.Cancel();
            _getAllTsCts?.Cancel();
            _additionalFieldCts?.Cancel();
            _signetCts?.Cancel();
        }

        private void CleanUp()
        {
            // These singletons are shared, so resetting them keeps the next preview from seeing
            // this page's signing and license check state.
            DocumentStorage.Instance.ResetBoxSign();
            DriverLicenseVerificationState.Instance.Reset();
            FilePath = null;
            RemoveDocument();
        }

        internal static bool HasFilePath(string filePath)
        {
            // Treats both null and empty as no path.
            return !string.IsNullOrEmpty(filePath);
        }

        /// <summary>
        /// Builds the overlays and checklist for the current document. Returns true when signer
        /// info is missing and the page has already been sent back, so the caller should stop.
        /// </summary>
        private async Task<bool> InitializeSignatureSourcesAsync(INavigationParameters parameters, EnvelopeSignInfo currentSignInfo, PreviewDocumentModel currentModel)
        {
            bool didGoBack = false;

            List<Model.PreviewDocuments.SignatureModel> sourceSignatures = new List<Model.PreviewDocuments.SignatureModel>();
            List<Model.PreviewDocuments.CheckListModel> checkLists = new List<Model.PreviewDocuments.CheckListModel>();

            SignatureField signatureFieldFromList = null;
            if (IsDocument)
            {
                // Documents receive the main signature position from the navigation parameters;
                // envelopes take it from the current sign info.
                signatureFieldFromList = parameters.GetValue<SignatureField>("KeyCoordinateSigner");
            }
            else if (IsEnvelope)
            {
                signatureFieldFromList = currentSignInfo.SignatureField;
            }

            _signInfo = parameters.GetValue<SignerInfoModel>("KeySignerInfo");

            // Without signer info or its signer color there is nothing to draw with, so the
            // invalid-data path runs instead.
            if (_signInfo == null || _signInfo.CorrespondentSignerColor == null)
            {
                await ProgressLogicDataFromDetailNotVaild();
                didGoBack = true;
                return didGoBack;
            }
            _signColorByOrderNo = _signInfo.CorrespondentSignerColor;
            if (IsDocument)
            {
                IsInvisibledSignature = parameters.GetValue<IsInvisibledSignature>("InvisibleSignature");
            }
            else if (IsEnvelope)
            {
                if (!_envelopeSignInfoDto.IsMixedInvisibleAndNotInvisible)
                {
                    if (_envelopeSignInfoDto.EnvelopeSignInfoDtos.Any(arg => arg.IsInvisibledSignature == IsInvisibledSignature.InvisibleSignature))
                    {
                        // One invisible signature makes the whole envelope use the invisible signature.
                        IsInvisibledSignature = IsInvisibledSignature.InvisibleSignature;
                    }
                }
                else
                {
                    // In an envelope that mixes both kinds, each document keeps its own invisible
                    // setting.
                    IsInvisibledSignature = currentSignInfo.IsInvisibledSignature;
                }
            }

            if (DocumentModel.Type == DocumentType.MyNumber)
            {
                ButtonDoneText = AppResources.Next;
                // My Number documents carry their registration data in the "MyNumber" parameter.
                _myNumberRegistrationReadyDto = parameters.GetValue<MyNumberRegistrationReadyDto>("MyNumber");
            }

            switch (IsInvisibledSignature)
            {
                case IsInvisibledSignature.NotInvisibleSignature:
                    {
                        ButtonDoneText = AppResources.Done;

                        // Missing coordinates default to -1 on every axis.
                        var baseSignatureField = new BaseSignatureField()
                        {
                            PageNo = signatureFieldFromList?.PageNo ?? -1,
                            PointStartX = signatureFieldFromList?.PointStartX ?? -1,
                            PointStartY = signatureFieldFromList?.PointStartY ?? -1,
                            PointEndX = signatureFieldFromList?.PointEndX ?? -1,
                            PointEndY = signatureFieldFromList?.PointEndY ?? -1,
                        };

                        if(IsDocument)
                        {
                            InitSourceSignaturesAndCheckList(
                           ref sourceSignatures,
                           ref checkLists,
                           baseSignatureField);
                        } else if(IsEnvelope 
                            && currentSignInfo.DocumentType != DocumentType.Confirm)
                        {
                            // Envelope documents of type Confirm get no main signature overlay or
                            // checklist entry.
                            InitSourceSignaturesAndCheckList(
                           ref sourceSignatures,
                           ref checkLists,
                           baseSignatureField);
                        }
                        break;
                    }
                case IsInvisibledSignature.InvisibleSignature:

                    {
                        ButtonDoneText = AppResources.Done;

                        // Invisible signing needs no drawn signature, so the main signature is
                        // preset to a fixed embedded image for this time only.
                        _mainSignatureInfo.Type = SignImageType.ThisTimeOnly;
                        _mainSignatureInfo.SignImage = Base64Utilities.Base64ToImageSource("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAANSURBVBhXY2BgYGAAAAAFAAGKM+MAAAAAAElFTkSuQmCC");

                        // Set Done button title for document invisible
                        if (IsEnvelope && !_envelopeSignInfoDto.IsMixedInvisibleAndNotInvisible || IsDocument)
                        {
                            // The condition groups as (envelope and not mixed) or document, so
                            // mixed envelopes keep the plain Done text.
                            ButtonDoneText = AppResources.Preview_ButtonAgreeInvisibleSignature;
                        }

                        break;
                    }
            }

            if(IsEnvelope)
            {
                // Envelopes append the new entries to the model's existing lists and store fresh
                // collections; the page-level CheckLists and SourceSignatures are not set here.
                var checkListFromParams = checkLists;
                var checklistCombined = currentModel.CheckLists.Concat(checkListFromParams);
                currentModel.CheckLists = new(checklistCombined);

                var sourceSignFromParams = sourceSignatures;
                var sourcesignCombined = currentModel.SourceSignatures.Concat(sourceSignFromParams);
                currentModel.SourceSignatures = new(sourcesignCombined);
            }

            if (IsDocument)
            {
                // The full document data and the additional fields are requested at the same time,
                // and both must finish before any field is added.
                var getAllTask = this.DocumentGetAll(this.GetCurrentDocumentInfoId());

                var getDocumentAdditionalFieldTask = GetDocumentAdditionalField(GetCurrentDocumentInfoId());
                await Task.WhenAll(getAllTask, getDocumentAdditionalFieldTask);

                // The task has already completed after WhenAll, so reading Result does not block.
                var documentAdditionalFieldResult = getDocumentAdditionalFieldTask.Result;
                if (documentAdditionalFieldResult != null)
                {
                    if (documentAdditionalFieldResult?.AdditionalFields is { } freeTextList)
                    {
                        // Free text, checkbox and extra signature fields each add an overlay and a
                        // checklist entry through the matching overload.
                        foreach (var freeText in freeTextList)
                            InitSourceSignaturesAndCheckList(ref sourceSignatures, ref checkLists, freeText);
                    }

                    if (documentAdditionalFieldResult?.CheckBoxFields is { } checkboxList)
                    {
                        foreach (var checkbox in checkboxList)
                            InitSourceSignaturesAndCheckList(ref sourceSignatures, ref checkLists, checkbox);
                    }

                    if (documentAdditionalFieldResult?.AdditionalSignFields is { } signList)
                    {
                        foreach (var sign in signList)
                            InitSourceSignaturesAndCheckList(ref sourceSignatures, ref checkLists, sign);
                    }
                }

                VerificationUseType = parameters.GetValue<VerificationUseType>("KeyVerificationUse");
                if (VerificationUseType == VerificationUseType.Requested)
                {
                    // When verification is requested, an obligatory image attachment entry is
                    // added; it is valid only if images are already attached.
                    var checkList = new Model.PreviewDocuments.CheckListModel()
                    {
                        HasCodeKey = AttactImageCheckListKey,
                        IsVaild = ImagesAttached != null && ImagesAttached.Count > 0,
                        Obligatory = true,
                        Title = AppResources.NotEntered,
                        Description = AppResources.ImageAttachmentCheckList
                    };

                    checkLists.Add(checkList);
                }
                // The lists are published only after every field has been added, and then
                // completion is checked once.
                CheckLists = new ObservableCollection<Model.PreviewDocuments.CheckListModel>(checkLists);
                SourceSignatures = sourceSignatures;
                CheckIsValidDone();
            }

            return didGoBack;
        }

        private void HideDocNavigationView()
        {
            (GetOwnerPage.Invoke() as PreviewDocumentPage)
                            .FindByName<DocNavigationView>("docNavigationView").Hide();
        }

        /// <summary>
        /// Downloads the timestamped PDF through a URL. Any earlier request is cancelled first. If
        /// the connection fails, nothing further happens here; if the server answers with an error
        /// status, the error is passed to ProcessErrorAsync.
        /// </summary>
        private async Task DownloadTsDocument(string documentInfoId, string tsDocumentName, OperationDocumentAllType operation)
        {
            // Cancel pending call on thread pool
            _getAllTsCts?.Cancel();
            _getAllTsCts = new CancellationTokenSource();

            if (string.IsNullOrEmpty(tsDocumentName))
            {
                // When no name is given, one is built from the control number and DocumentName.
                tsDocumentName = GetTsDocumentName();
            }

            var request = new DocumentGetTsPdfRequest()
            {
                DocumentInfoId = documentInfoId,
                DownloadType = DownloadType.DownloadUrl,
                Operation = operation
            };
            var result = await _documentService.GetTsPdf(request, _getAllTsCts.Token);

            if (result?.ConnectionResult == ConnectionResult.Succeeded)
            {
                if (result.IsStatusOk)
                {
                    // Download documnet PDF to device file
                    await DownloadDocument(result.Result?.DocumentUrl,
                        tsDocumentName);
                }
                else if (!result.IsStatusOk)
                {
                    await ProcessErrorAsync(result, false);
                }
            }
        }

        /// <summary>
        /// Returns an empty string when the page holds neither a document nor an envelope.
        /// </summary>
        private string GetTsDocumentName()
        {
            string tsDocumentName = string.Empty;

            if (IsDocument)
            {
                // For a DocumentName of "contract.pdf", the result is the formatted control number
                // followed by "_ts_contract.pdf".
                tsDocumentName = $"{FormatControlNumber(DocumentModel?.ControlNumber)}_ts_{DocumentName}";
            }
            else if (IsEnvelope)
            {
                EnvelopeDetailDocumentInfoModel detailModel = GetCurrentDocumentDataForEnvelope();
                // Envelopes take the control number from the signer details of the document
                // currently shown.
                tsDocumentName = $"{FormatControlNumber(detailModel?.DetailListSignersInfo.ControlNumber)}_ts_{DocumentName}";
            }

            return tsDocumentName;
        }
    }

}
