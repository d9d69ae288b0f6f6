/*
 * Manages the user's default signature imprint. Its id is kept in plain storage under
 * DefaultImprintId, and its base64 text is cached as an encrypted file named by that id in the
 * local application data folder. BeginFectchDefaultImprintInBackground refreshes that file from
 * the server and pushes the image to the current page. The GetDefaultImprintFromFile methods read
 * the file back and decrypt it. The remaining methods call the signature API through CallWithRetry
 * and wrap each response in a DTO.
 */
using System.Text;
using AgreeApp.Logics.ApiDefinitions.Signatures;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.Signatures;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Util;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Prism.Common;

namespace AgreeApp.Logics.Service.Implements.SignaturesPad;

public class SignatureService : ISignatureService
{
    private readonly IRest<ISignatureApi> _signatureApi;
    private readonly IStorageService _storageService;
    private readonly IEncryptionService _encryptionService;

    public SignatureService(IRest<ISignatureApi> signatureApi,
        IStorageService storageService,
        IEncryptionService encryptionService)
    {
        _signatureApi = signatureApi;
        _storageService = storageService;
        _encryptionService = encryptionService;
    }

    /// <summary>
    /// Returns null when no default id is stored or the file is absent. Otherwise the decrypted
    /// bytes are the ASCII text of the base64 image, which is also decoded and sent to the current
    /// page on the main thread.
    /// </summary>
    public async Task<byte[]> GetDefaultImprintFromFile()
    {
        var fileId = await GetTargetFileId();
        if (fileId is null) return null;

        var fullFilePath = GetTargetFullPath(fileId);
        if (File.Exists(fullFilePath))
        {
            using var decryptionStream = File.OpenRead(fullFilePath);
            var decrypted = _encryptionService.DecryptBytesFromStream(decryptionStream);
            var base64 = Encoding.ASCII.GetString(decrypted);
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                // Prism's helper runs the action on the current page and on its view model, for
                // whichever of them implements IUpdateUIable.
                MvvmHelpers.InvokeViewAndViewModelAction<Service.Interfaces.Common.IUpdateUIable>(MvvmHelpers.GetCurrentPage(Application.Current.MainPage),
                settings => settings.UpdateImage(Base64Utilities.Base64ToImageSource(base64))
                );
            });
            return decrypted;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Does the same read and decrypt as GetDefaultImprintFromFile but never touches the UI,
    /// leaving display to the caller.
    /// </summary>
    public async Task<byte[]> GetDefaultImprintFromFileSupportTablet()
    {
        var fileId = await GetTargetFileId();
        if (fileId is null) return null;

        var fullFilePath = GetTargetFullPath(fileId);
        if (File.Exists(fullFilePath))
        {
            using var decryptionStream = File.OpenRead(fullFilePath);
            return _encryptionService.DecryptBytesFromStream(decryptionStream);
        }
        else
        {
            return null;
        }
    }

    public async Task<DeleteSignatureDto> DeleteSignature(string signatureId, CancellationToken token)
    {
        var request = new DeleteSignatureRequest
        {
            SignatureId = signatureId
        };
        var response = await _signatureApi.CallWithRetry(api => api.DeleteImprint(request, token), token, RetryMode.Confirm);
        return new DeleteSignatureDto(response);
    }

    public async Task<string> GetDefaultImprintId()
    {
        return await _storageService.GetOrCreateAsync<string>("DefaultImprintId");
    }

    public async Task<GetSignatureDto> GetSignature(SignatureIncludingData sigantureIncludingData, CancellationToken token)
    {
        var request = new GetSignatureRequest
        {
            IncludingData = sigantureIncludingData,
        };

        var response = await _signatureApi.CallWithRetry(api => api.GetSignature(request, token), token, RetryMode.Confirm);
        return new GetSignatureDto(response);
    }

    /// <summary>
    /// Uses RetryMode.None where GetSignature uses Confirm, and always asks for the signature data
    /// to be included. The background fetch relies on both.
    /// </summary>
    public async Task<GetSignatureDto> GetSignatureSkipNetworkErrors(CancellationToken token)
    {
        var request = new GetSignatureRequest
        {
            IncludingData = SignatureIncludingData.Include,
        };

        var response = await _signatureApi.CallWithRetry(api => api.GetSignature(request, token),
            token, RetryMode.None);
        return new GetSignatureDto(response);
    }

    public async Task<SignatureRegisterDto> RegisterImprint(string signatureData, string fileName,
        CancellationToken token)
    {
        var request = new SignatureRegisterRequest
        {
            SignatureData = signatureData,
            FileName = fileName
        };

        var response = await _signatureApi.CallWithRetry(api => api.RegisterImprint(request, token), token, RetryMode.Confirm);
        return new SignatureRegisterDto(response);
    }

    /// <summary>
    /// Storage exceptions are turned into false rather than thrown.
    /// </summary>
    public async Task<bool> SetDefaultImprint(string signatureId)
    {
        try
        {
            await _storageService.SetAsync("DefaultImprintId", signatureId);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// The started task is not returned, so callers cannot await the refresh.
    /// </summary>
    public void BeginFectchDefaultImprintInBackground()
    {
        Task.Run(async () =>
        {
            // Should not work with connection errors
            var response = await GetSignatureSkipNetworkErrors(CancellationToken.None);
            // A connection failure or a non-OK status leaves both the cached file and the stored
            // id unchanged.
            if (response.ConnectionResult == ConnectionResult.Succeeded && response.IsStatusOk)
            {
                var fileName = await GetTargetFileId();
                // When no default id is stored, Equals(null) matches nothing, so item is null and
                // the else branch writes null again.
                var item = response.Signatures.FirstOrDefault(i => i.Id.Equals(fileName));
                if (item is not null)
                {
                    // The base64 text itself is encrypted, not decoded image bytes, which is why
                    // the readers treat the decrypted bytes as ASCII base64.
                    var bytes = Encoding.ASCII.GetBytes(item.SignatureData);
                    var fullPath = GetTargetFullPath(fileName);
                    // File.Create truncates an existing file, so no trailing bytes of the old
                    // content remain.
                    using var enryptionStream = File.Create(fullPath);
                    _encryptionService.EncryptBytesToStream(bytes, enryptionStream);
                    // Closing here flushes and releases the file before switching to the main
                    // thread. The using declaration later disposes a stream that is already
                    // closed.
                    enryptionStream.Close();
                    await MainThread.InvokeOnMainThreadAsync(() =>
                    {
                        MvvmHelpers.InvokeViewAndViewModelAction<Service.Interfaces.Common.IUpdateUIable>(MvvmHelpers.GetCurrentPage(Application.Current.MainPage),
                            settings => settings.UpdateImage(Base64Utilities.Base64ToImageSource(item.SignatureData))
                            );
                    });
                }
                else
                {
                    // Case: Has default but it's deleted from server 
                    await _storageService.SetAsync<string>("DefaultImprintId", null);
                }
            }
        }
        );
    }

    private async Task<string> GetTargetFileId()
    {
        return await _storageService.GetOrCreateAsync<string>("DefaultImprintId");
    }

    /// <summary>
    /// The stored imprint id is used directly as the file name.
    /// </summary>
    private string GetTargetFullPath(string fileName)
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), fileName);
    }
}
