/*
 * Request and response for listing stored electronic signatures. The request sends an
 * including_data option, and the reply lists SignatureResult entries with an ID, a file name and
 * base64 PNG data. Each entry also exposes a MAUI ImageSource built from that data, for binding to
 * an image control.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Util;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Signatures
{
    public class GetSignatureRequest : RequestBase
    {
        /// <summary>
        /// 電子署名情報の付加取得
        /// </summary>
        [JsonProperty("including_data")]
        public SignatureIncludingData IncludingData { get; set; } = default!;
    }

    public class GetSignatureResponse : ResponseBase
    {
        /// <summary>
        /// 結果
        /// </summary>
        [JsonProperty("result")]
        public SignatureListResult Result { get; set; } = default!;
    }

    public class SignatureListResult
    {
        /// <summary>
        /// 電子署名情報一覧
        /// </summary>
        [JsonProperty("signature_info")]
        public List<SignatureResult> SignatureInfo { get; set; } = default!;
    }

    public class SignatureResult
    {
        /// <summary>
        /// 電子署名データ（base64文字列）
        /// ※取得した文字列をイメージリソース（PNG形式で保存）としてimageコントロールに表示する想定です
        /// </summary>
        [JsonProperty("signature_data")]
        public string SignatureData { get; set; } = default!;

        /// <summary>
        /// Rebuilt from SignatureData on every read and marked JsonIgnore so it is never
        /// serialized; Base64ToImageSource has a nullable return type, and the ! only silences the
        /// compiler warning, so a null result still passes through to the binding.
        /// </summary>
        [JsonIgnore]
        public ImageSource SignatureImageSource => AgreeApp.Logics.Util.Base64Utilities.Base64ToImageSource(SignatureData)!;

        /// <summary>
        /// 電子署名ID
        /// </summary>
        [JsonProperty("signature_id")]
        public string Id { get; set; } = default!;

        /// <summary>
        /// ファイル名
        /// </summary>
        [JsonProperty("file_name")]
        public string FileName { get; set; } = default!;
    }
}
