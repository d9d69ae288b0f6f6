/*
 * Payment state: 0 not settled, 1 settled.
 */
namespace AgreeApp.Logics.Enums
{
    public enum IsPayment
    {
        NotSettled = 0,
        Settled = 1,
    }
}
