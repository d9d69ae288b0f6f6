/*
 * Replaces the signer identified by signer_id on a document with a new organization, name, email
 * and phone, plus an optional send-mail choice. The result returns a document_token for the new
 * signer.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Documents
{
    public class SignerChangeRequest : RequestBase
    {
        [JsonProperty("document_infos_id")]
        public string DocumentInfoId { get; set; }
        [JsonProperty("signer_id")]
        public string SignerId { get; set; }
        [JsonProperty("organize_nm")]
        public string Organize { get; set; }
        [JsonProperty("name_nm")]
        public string Name { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// This is the only camelCase key in this request; the others use snake_case.
        /// </summary>
        [JsonProperty("isSendMail")]
        public IsSendMailSignerChange? IsSendMail { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }
    }

    public class SignerChangeResponse : ResponseBase
    {
        [JsonProperty("result")]
        public SignerChangeResult Result { get; set; }
    }

    public class SignerChangeResult
    {
        [JsonProperty("document_token")]
        public string DocumentToken { get; set; }
    }
}
