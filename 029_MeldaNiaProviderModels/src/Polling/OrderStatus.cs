/*
 * Same members and values as PollingOrderStatus. Converting between them needs a cast.
 */
namespace MeldaNia.Provider.Models.Polling
{
    public enum OrderStatus
    {
        Pending,

        Sent,

        Confirmed
    }
}
