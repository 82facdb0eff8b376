/*
 * Holds a value and an original value, both as integers.
 */
namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    public class AdditionalPropPrice
    {
        public int value { get; set; }
        public int originalValue { get; set; }
    }
}
