/*
 * Template signer side: 1 in-house, 2 counterparty; 0 is unnamed.
 */
namespace AgreeApp.Logics.Enums
{
    public enum SignerTypeTemplate
    {
        InHouse = 1,
        CounterParty = 2,
    }
}
