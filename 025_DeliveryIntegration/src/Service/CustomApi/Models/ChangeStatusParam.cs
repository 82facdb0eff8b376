/*
 * Status plus justification posted to the external API to change an order.
 */
using DeliveryIntegration.Domain.Enumerators;

namespace DeliveryIntegration.Service.CustomApi.Models
{
  public class ChangeStatusParam
  {
    public StatusOrderIntegration Status { get; set; }

    public string Justification { get; set; }
  }
}
