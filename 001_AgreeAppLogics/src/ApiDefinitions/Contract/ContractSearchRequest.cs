/*
 * Builds the contract search query and reads back one page of matching contracts. The filter
 * properties marked JsonIgnore never reach the JSON body as written. Only search_type, status,
 * freeword, page and per_page are sent, and two of those are computed from ignored inputs. The
 * response wraps a list of ContractSearch rows together with a count.
 */
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.ApiDefinitions.Share;
using AgreeApp.Logics.Util;
using Newtonsoft.Json;

namespace AgreeApp.Logics.ApiDefinitions.Contract
{
    public class ContractSearchRequest : RequestBase, ISearchRequest
    {
        /// <summary>
        /// JsonIgnore keeps this out of the body; its text reaches the server only through the
        /// computed Freeword property below.
        /// </summary>
        [JsonIgnore]
        public string EnvelopeName { get; set; }

        [JsonIgnore]
        public DocumentState? Status { get; set; }

        [JsonIgnore]
        public ContractStateGroup? StatusContract { get; set; }

        [JsonIgnore]
        public CreateAtFrom? CreatedFrom { get; set; }

        [JsonIgnore]
        public CreatedAtFromUnit? CreatedFromUnit { get; set; }
        [JsonIgnore]
        public IsInpersonSignature? IsInpersonSignature { get; set; }
        [JsonProperty("search_type")]
        public SearchType? SearchType { get; set; }

        /// <summary>
        /// Evaluated on every serialization: EnumHelper turns the single StatusContract group,
        /// which may be null, into the list of ContractState values sent as status.
        /// </summary>
        [JsonProperty("status")]
        public List<ContractState> StatusList => EnumHelper.MapToContractStateList(StatusContract);

        [JsonProperty("freeword")]
        public string Freeword => EnvelopeName;

        /// <summary>
        /// Page and PerPage are plain ints, so an unset value is sent as 0.
        /// </summary>
        [JsonProperty("page")]
        public int Page { get; set; }

        [JsonProperty("per_page")]
        public int PerPage { get; set; }
    }

    public class ContractSearchResponse : ResponseBase
    {
        [JsonProperty("result")]
        public ContractSearchResult Result { get; set; }
    }

    public class ContractSearchResult
    {
        [JsonProperty("contract_list")]
        public List<ContractSearch> ContractList { get; set; }

        /// <summary>
        /// Count is a separate field from ContractList, so it need not equal the number of rows on
        /// this page.
        /// </summary>
        [JsonProperty("count")]
        public int Count { get; set; }
    }
    public class ContractSearch
    {
        [JsonProperty("uuid")]
        public string UUID { get; set; }

        [JsonProperty("status")]
        public ContractState? Status { get; set; }

        [JsonProperty("contract_number")]
        public string ContractNumber { get; set; }

        [JsonProperty("envelope_name")]
        public string EnvelopeName { get; set; }

        [JsonProperty("assignee_name")]
        public string AssigneeName { get; set; }

        [JsonProperty("assignee_organize")]
        public string AssigneeOrganize { get; set; }

        [JsonProperty("transition_url")]
        public string TransitionUrl { get; set; }

        /// <summary>
        /// Parsed by DateTimeNullableConverter using the format string given, so a missing value
        /// can stay null instead of failing.
        /// </summary>
        [JsonProperty("sent_at")]
        [Newtonsoft.Json.JsonConverter(typeof(Infrastructure.Network.JsonConverters.DateTimeNullableConverter), "yyyy-MM-ddTHH:mm:ss")]
        public DateTime? SentAt { get; set; }
    }
}
