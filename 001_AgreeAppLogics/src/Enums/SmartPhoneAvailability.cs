/*
 * Smartphone availability: 0 not available, 1 available.
 */
namespace AgreeApp.Logics.Enums
{
    public enum SmartPhoneAvailability
    {
        NotAvailable = 0,
        Available = 1,
    }
}
