/*
 * Wraps an envelope search response by copying its result list and total count.
 */
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Common;
using System.Collections.Generic;

namespace AgreeApp.Logics.Service.Interfaces.Envelopes;

public class EnvelopeSearchDto : DtoBase
{
    public EnvelopeSearchDto(EnvelopeSearchResponse response) : base(response)
    {
        // A missing response or result gives an empty list, never null, and a count of -1, which
        // stays distinct from zero hits.
        EnvelopeSearchInfoDtos = response?.Result?.EnvelopeSearchInfo ?? new List<EnvelopeSearch>();
        Count = response?.Result?.Count ?? -1;
    }

    public List<EnvelopeSearch> EnvelopeSearchInfoDtos { get; set; }

    public int Count { get; set; }
}
