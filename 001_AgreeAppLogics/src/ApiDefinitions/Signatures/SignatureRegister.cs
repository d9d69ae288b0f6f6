/*
 * Request and response for registering a new electronic signature. The request sends a PNG image
 * as base64 with an optional name. The reply returns the new signature ID, the same ID that
 * DeleteSignatureRequest takes and that GetSignature lists.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Signatures
{
    public class SignatureRegisterReponse : ResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonProperty("result")]
        public SignatureRegisterResult Result { get; set; } = default!;
    }

    public class SignatureRegisterResult
    {
        /// <summary>
        /// 電子署名ID
        /// </summary>
        [JsonProperty("signature_id")]
        public string SignatureId { get; set; } = default!;
    }

    public class SignatureRegisterRequest : RequestBase
    {
        /// <summary>
        /// 電子署名のイメージ（base64文字列、PNG形式）
        /// </summary>
        [JsonProperty("signature_data")]
        public string SignatureData { get; set; } = default!;

        /// <summary>
        /// ユーザが任意でつけられる電子署名の名称
        /// </summary>
        [JsonProperty("file_name")]
        public string? FileName { get; set; } = default!;
    }
}
