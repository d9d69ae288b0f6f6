/*
 * Search contract shared as the body by contract search and envelope search. Page and PerPage
 * select the slice of results, and each nullable filter can be left unset.
 */
using AgreeApp.Logics.Enums;

namespace AgreeApp.Logics.ApiDefinitions.Share;

public interface ISearchRequest
{
    public int Page { get; set; }

    public int PerPage { get; set; }

    public string EnvelopeName { get; set; }

    public DocumentState? Status { get; set; }

    public ContractStateGroup? StatusContract { get; set; }

    public CreateAtFrom? CreatedFrom { get; set; }

    public CreatedAtFromUnit? CreatedFromUnit { get; set; }

    public IsInpersonSignature? IsInpersonSignature { get; set; }
}
