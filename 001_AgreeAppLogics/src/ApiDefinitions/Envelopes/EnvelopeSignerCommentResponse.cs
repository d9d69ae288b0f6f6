/*
 * Reply listing envelope comments. The result object wraps comment_list, and each entry gives the
 * commenter's organization name, name and comment text, all as plain strings.
 */
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace AgreeApp.Logics.ApiDefinitions.Envelopes
{
    public class EnvelopeSignerCommentResponse : ResponseBase
    {
        [JsonProperty("result")]
        public EnvelopeSignerCommentResult Result { get; set; }
    }

    public class EnvelopeSignerCommentResult
    {
        [JsonProperty("comment_list")]
        public List<EnvelopeSignerCommentDetail> CommentsList { get; set; }
    }

    public class EnvelopeSignerCommentDetail
    {
        [JsonProperty("organize_name")]
        public string OrganizeName { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }
    }
}
