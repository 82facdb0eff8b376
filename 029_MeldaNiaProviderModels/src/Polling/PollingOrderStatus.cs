/*
 * Pending, Sent and Confirmed are 0, 1 and 2, as in OrderStatus.
 */
namespace MeldaNia.Provider.Models.Polling
{
    public enum PollingOrderStatus
    {
        Pending,

        Sent,

        Confirmed
    }
}
