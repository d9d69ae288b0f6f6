/*
 * Code-behind for the document detail page, working through the DocumentDetailPageViewModel held
 * as the BindingContext. One part finds which of three text inputs has focus and can switch it off
 * for 400 ms. HandleEnvelopeStatusAsync fetches the envelope status, then builds the signer list
 * and checks the sign type. For documents awaiting correspondence it also checks the current
 * signer and loads sign info. It ends by sending web-only documents to web signing and going back,
 * or by building the document list.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.ViewModel.DocumentDetail;
using AgreeApp.Views.ViewModel.PreviewDocuments;
using Microsoft.Maui.Controls;
using Prism.Navigation;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class DocumentDetailPage : PageBase, INavigationAware, INavigatedAware
{
    /// <summary>
    /// Checks the signer name entry, then the email/SMS entry, then the comment editor; the first
    /// one focused is returned, and null comes back when none is focused or a field is unset.
    /// </summary>
    private InputView GetFocusedInputView()
    {
        if (_entryDestinationSignerName != null && _entryDestinationSignerName.IsFocused)
            return _entryDestinationSignerName;
        if (_entryDestinationSignerEmailOrSMS != null && _entryDestinationSignerEmailOrSMS.IsFocused)
            return _entryDestinationSignerEmailOrSMS;
        if (_editorChangeSignerCommentEnvelope != null && _editorChangeSignerCommentEnvelope.IsFocused)
            return _editorChangeSignerCommentEnvelope;
        return null;
    }

    /// <summary>
    /// When nothing has focus this returns at once with no delay; otherwise the focused control is
    /// disabled, the method waits 400 ms, and then re-enables it.
    /// </summary>
    private async Task DisableFocusedInputBriefly()
    {
        InputView focusedInput = GetFocusedInputView();
        if (focusedInput != null)
        {
            focusedInput.IsEnabled = false;
            await Task.Delay(400);
            focusedInput.IsEnabled = true;
        }
    }

	/// <summary>
	/// Loads the envelope's status and checks that the current signer may go on; each branch that
	/// fails returns right after going back, so no later step runs.
	/// </summary>
	private async Task HandleEnvelopeStatusAsync()
	{
		// Must run first: every later step reads EnvelopeStatusDto, which this call fills in.
		await (base.BindingContext as DocumentDetailPageViewModel).GetEnvelopeStatus();
		switch ((base.BindingContext as DocumentDetailPageViewModel).EnvelopeStatusDto.ConnectionResult)
		{
		case ConnectionResult.Succeeded:
			if ((base.BindingContext as DocumentDetailPageViewModel).EnvelopeStatusDto.IsStatusOk)
			{
				(base.BindingContext as DocumentDetailPageViewModel).GetListSignerFromEnvelopeStatus();
				// Status is nullable; a null DocumentInfo or a missing status leads to the else
				// branch.
				DocumentState? status = (base.BindingContext as DocumentDetailPageViewModel).DocumentInfo?.Status;
				if (status.HasValue)
				{
					// Only a suspended envelope that SubmenuUtils reports as rejected gets its
					// submenu built here.
					if (status.Value == DocumentState.Suspended && SubmenuUtils.CheckEnvelopeStatusIsRejected((base.BindingContext as DocumentDetailPageViewModel).DocumentInfo))
					{
						(base.BindingContext as DocumentDetailPageViewModel).CreateSubmenuState();
					}
				}
				else
				{
					// With no known status, the sign type comes from the first signer, so a null
					// or empty list passes null into the conversion along with the IsManaged flag.
					SignerInfoModel val = (base.BindingContext as DocumentDetailPageViewModel).ListSigners?.FirstOrDefault();
					if (!(base.BindingContext as DocumentDetailPageViewModel).TryConvertEnvelopeSignTypeToDocumentType(val?.SignTypeForEnvelope, (base.BindingContext as DocumentDetailPageViewModel).DocumentInfo?.IsManaged))
					{
						await (base.BindingContext as DocumentDetailPageViewModel).GoBackOnly();
						return;
					}
				}
				if ((base.BindingContext as DocumentDetailPageViewModel).DocumentInfo?.Status == DocumentState.CorrespondenceRequired)
				{
					// The current user must be among the in-charge signers; otherwise the page
					// goes back.
					SignerInfoModel val2 = (base.BindingContext as DocumentDetailPageViewModel).GetThisSignerFromInChargeSigners();
					if (val2 == null)
					{
						await (base.BindingContext as DocumentDetailPageViewModel).GoBackOnly();
						return;
					}
					if (!(base.BindingContext as DocumentDetailPageViewModel).CheckConditionToSignEnvelope())
					{
						await (base.BindingContext as DocumentDetailPageViewModel).GoBackOnly();
						return;
					}
					// Unlike the earlier conversion, this one passes null for the managed flag.
					if (!(base.BindingContext as DocumentDetailPageViewModel).TryConvertEnvelopeSignTypeToDocumentType(val2.SignTypeForEnvelope, null))
					{
						await (base.BindingContext as DocumentDetailPageViewModel).GoBackOnly();
						return;
					}
					(base.BindingContext as DocumentDetailPageViewModel).CreateSubmenuState();
					// If any signer reports the licence check limit as exceeded, the shared
					// DriverLicenseVerificationState instance is marked so.
					if (Enumerable.Any((base.BindingContext as DocumentDetailPageViewModel).EnvelopeStatusDto.EnvelopeSignerInfoListDtos, (EnvelopeSignerInfo arg) => arg.IsDriverLicenseCheckLimitOver == IsDriverLicenseCheckLimitOver.Yes))
					{
						DriverLicenseVerificationState.Instance.UpdateStateLimitAlreadyOver();
					}
					if (!(await (base.BindingContext as DocumentDetailPageViewModel).GetEnvelopeSignInfo()))
					{
						await (base.BindingContext as DocumentDetailPageViewModel).GoBackOnly();
						return;
					}
				}
				(base.BindingContext as DocumentDetailPageViewModel).GetDocumentsFilteredByTypeForEnvelope();
				// Documents that can only be signed on the web trigger a redirect and then a
				// return; any others have their list built and their document info id picked.
				if ((base.BindingContext as DocumentDetailPageViewModel).IsSigningDocumentsFilteredByTypeOnlyWebSupport())
				{
					await (base.BindingContext as DocumentDetailPageViewModel).RedirectToSignOnWeb();
					await (base.BindingContext as DocumentDetailPageViewModel).GoBackOnly();
				}
				else
				{
					(base.BindingContext as DocumentDetailPageViewModel).GetListDocumentFromEnvelopeStatus();
					(base.BindingContext as DocumentDetailPageViewModel).GetDocumentInfoIdFromListDocumentForEnvelope();
				}
			}
			else
			{
				// Status "37" shows the unavailable message; any other status goes to the general
				// error handler with false. Both paths then go back.
				if ((base.BindingContext as DocumentDetailPageViewModel).EnvelopeStatusDto.Status == "37")
				{
					await (base.BindingContext as DocumentDetailPageViewModel).ShowMessageDocumentUnAvailable();
				}
				else
				{
					await (base.BindingContext as DocumentDetailPageViewModel).ProcessErrorAsync((base.BindingContext as DocumentDetailPageViewModel).EnvelopeStatusDto, false);
				}
				await (base.BindingContext as DocumentDetailPageViewModel).GoBackOnly();
			}
			break;
		// A failed connection goes back with no message here. Any other ConnectionResult value
		// matches no case, so the page is left as is.
		case ConnectionResult.Failed:
			await (base.BindingContext as DocumentDetailPageViewModel).GoBackOnly();
			break;
		}
	}
}
