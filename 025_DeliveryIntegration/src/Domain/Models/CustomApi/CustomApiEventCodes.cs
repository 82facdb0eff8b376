/*
 * Codes matched against each polled event's fullCode to pick its processing path.
 */
namespace DeliveryIntegration.Domain.Models.CustomApi
{
  public static class CustomApiEventCodes
  {
    public static string Placed { get { return "PLACED"; } }

    public static string OrderDetailsRequested { get { return "ORDER_DETAILS_REQUESTED"; } }
  }
}
