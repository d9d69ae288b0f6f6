/*
 * Declares the signature API: registering an imprint from signature data and a file name, fetching
 * and deleting signatures, and managing a default imprint that can be looked up by id, fetched in
 * the background, or read back as raw bytes.
 */
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Service.Interfaces.Signatures;

namespace AgreeApp.Logics.Service.Interfaces.SignaturePad
{
  /// <summary>
  /// SignaturePad API服务
  /// </summary>
  public interface ISignatureService
  {
    /// <summary>
    /// 电子印鉴登录
    /// </summary>
    Task<SignatureRegisterDto> RegisterImprint(string signatureData, string fileName, CancellationToken token);
    Task<Logics.Service.Interfaces.Signatures.GetSignatureDto> GetSignature(SignatureIncludingData sigantureIncludingData, CancellationToken token);
    Task<Logics.Service.Interfaces.Signatures.GetSignatureDto> GetSignatureSkipNetworkErrors(CancellationToken token);
    Task<DeleteSignatureDto> DeleteSignature(string signatureId
      , CancellationToken cancellationToken);
    /// <summary>
    /// Reports the outcome as a bool and takes no cancellation token, unlike the calls above.
    /// </summary>
    Task<bool> SetDefaultImprint(string signatureId);
    Task<string> GetDefaultImprintId();
    /// <summary>
    /// Returns void, so callers cannot await this fetch or observe its failure.
    /// </summary>
    void BeginFectchDefaultImprintInBackground();
    Task<byte[]> GetDefaultImprintFromFile();
    Task<byte[]> GetDefaultImprintFromFileSupportTablet();
  }
}
